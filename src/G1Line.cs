/*
 * Traces a laser from this object. It raycasts along InitDirection and records each hit as a
 * LineRenderer point and a collider point in local space. Objects tagged G1_Mirror reflect the
 * beam and any other hit stops it. The trace runs once on the first Update and again whenever
 * GetPointList is called, such as after a mirror changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class G1Line : MonoBehaviour
{
    private LineRenderer lineRenderer;
    private bool isInit;

    [Header("检测")] 
    [Tooltip("检测距离")]
    [SerializeField]private float Distance;
    [Tooltip("开始的检测方向")]
    [SerializeField]
    public Vector3 InitDirection;
    [Tooltip("检测层")]
    [SerializeField]private LayerMask _layer;
    [Tooltip("碰撞层")]
    [SerializeField]private G1LineCollider _lineColliders;

    private void OnDrawGizmos()
    {
        // In the editor, shows the first ray segment, Distance long.
        Gizmos.DrawLine(transform.position, transform.position + InitDirection * Distance);
    }
    private void Update()
    {
        // Because setup runs in Update, the first trace already sees the direction and position
        // that G1PointsControl sets in Start.
        if (!isInit)
        {
            lineRenderer = GetComponent<LineRenderer>();
            GetPointList();
            isInit = true;
        }
    }

    public void GetPointList()
    {
        //从自身发射
        Vector3 Origin = transform.position;
        // InitDirection need not be unit length: each ray uses the normalized direction, and
        // reflected directions are normalized.
        Vector3 direction = InitDirection;
        //初始化LineRender置为1
        InitLineRenderer();
        //初始化Collider
        _lineColliders.InitCollider();
        // Ends only through a break; a beam that comes back to a mirror along a way it has already
        // gone would go round for ever, so the line ends there.
        var traced = new List<(Collider2D, Vector3)>();
        while (true)
        {
            // RaycastAll returns hits in order of increasing distance, so the first hit away from
            // the origin is the nearest one ahead.
            RaycastHit2D[] hit = Physics2D.RaycastAll(Origin, direction.normalized, Distance,_layer);
            //触碰到第一层级
            Debug.Log(hit.Length);

            if (hit.Length == 0) break;
            RaycastHit2D firstHit = GetFirstHit(ref hit,ref Origin);
            // After a mirror its own hit at the origin may be the only one: nothing lies ahead.
            if (!firstHit.collider) break;
            
            //绘图
            //获取碰撞点
            var localPoint = new Vector3(transform.InverseTransformPoint(firstHit.point).x,
                transform.InverseTransformPoint(firstHit.point).y, 1);
            // The point is stored in this object's local space with z set to 1, and the same x,y
            // go to the collider.
            lineRenderer.positionCount++;
            lineRenderer.SetPosition(lineRenderer.positionCount-1,localPoint);
            
            //碰撞器
            _lineColliders.AddColliderPoints(localPoint);
            
            //判断是否为反射层
            if (firstHit.collider.gameObject.transform.CompareTag("G1_Mirror"))
            {
                // Stops when the same mirror is hit again in a direction within about 8 degrees of
                // an earlier visit (a dot product above 0.99 for unit vectors).
                if (traced.Exists(t => t.Item1 == firstHit.collider && Vector3.Dot(t.Item2, direction) > 0.99f)) break;
                traced.Add((firstHit.collider, direction));
                //改变坐标和方向
                Origin = firstHit.point;
                // Example: moving (1,0) into a mirror with normal (-0.707,0.707) gives d·n =
                // -0.707. Then d - 2(d·n)n = (1,0) + (-1,1) = (0,1).
                direction = Vector3.Reflect(direction, firstHit.normal).normalized;
                Debug.Log("第"+ (lineRenderer.positionCount - 1) + "个点："+ firstHit.point + " 方向：" + direction);
            }
            else
            {
                //判断是否为到达终点
                if (firstHit.collider.gameObject.transform.CompareTag("G1_Destination"))
                {
                    Debug.Log("到达终点");
                    break;
                }

                // Any hit that is not a mirror ends the line. The destination tag only adds a log.
                break;
            }
        }
        _lineColliders.SetColliderPoints();
    }

    private void InitLineRenderer()
    {
        if (lineRenderer)
        {
            lineRenderer.positionCount = 1;
        }
        else
        {
            Debug.LogError("LineRenderer is null");
        }
    }

    private RaycastHit2D GetFirstHit(ref RaycastHit2D[] hits, ref Vector3 origin)
    {
        // Returns the first hit whose point differs from origin. If there is none, it returns a
        // default hit with a null collider, which the caller reads as nothing ahead.
        RaycastHit2D firstHit = new RaycastHit2D();
        for (int i = 0; i < hits.Length; i++)
        {
            Debug.Log(hits[i].collider.gameObject.name);
            // Unity's Vector2 == treats points within a tiny tolerance as equal.
            if (hits[i].point != (Vector2) origin)
            {
                firstHit = hits[i];
                Debug.Log(firstHit.point);
                break;
            }
        }
        return firstHit;
    }
}
