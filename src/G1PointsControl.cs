/*
 * At Start, puts each listed point on a distinct random grid cell and gives every point tagged
 * G1_StartingPoint a random axis-aligned laser direction. Rocks are scattered last because
 * CloneRock reads PointsPosition, which SetTargetPositions fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class G1PointsControl : MonoBehaviour
{
    [Header("脚本")]
    public G1CloneRock CloneRock;
    
    [Space][Tooltip("起点终点")]
    public List<G1SetTargetPosition> TargetsPositions;

    [Tooltip("起终点的位置")] 
    [HideInInspector]public List<Vector2> PointsPosition = new List<Vector2>();
    private void SetPoints()
    {
        //定位起终点的位置
        SetTargetPositions(ref TargetsPositions);
        //设置起始激光的方向
        SetStartingDirection(ref TargetsPositions);
        // By this call, PointsPosition holds every point's cell.
        CloneRock.CloneRock(ref PointsPosition);
    }
    private void Start()
    {
        SetPoints();
    }

    private void SetTargetPositions(ref List<G1SetTargetPosition> targetPositions)
    {
        foreach (var item in targetPositions)
        {
            Vector2 targetPosition;
            // Draws again until the cell is not already taken by an earlier point. x is 2..8 and y
            // is 2..9, because int Random.Range excludes its upper bound.
            do
            {
                int x = Random.Range(2, 9);
                int y = Random.Range(2, 10);
                targetPosition = new Vector2(x, y);
            } while (PointsPosition.Contains(targetPosition));

            PointsPosition.Add(targetPosition);
            item.gameObject.transform.position = item.SetPosition(ref targetPosition);
        }
    }

    private void SetStartingDirection(ref List<G1SetTargetPosition> targetPositions)
    {
        foreach (var item in targetPositions)
        {
            if (item.gameObject.CompareTag("G1_StartingPoint"))
            {
                //查找打开的索引号
                int openIndex = Random.Range(0, 4);
                //设定方向

                Vector3 direction = new Vector3(1, 0, 0);
                
                // openIndex is 0..3, picking right, left, up or down.
                switch (openIndex)
                {
                    case 0:
                        direction = new Vector3(1, 0, 0);
                        break;
                    case 1:
                        direction = new Vector3(-1, 0, 0);
                        break;
                    case 2:
                        direction = new Vector3(0, 1, 0);
                        break;
                    case 3:
                        direction = new Vector3(0, -1, 0);
                        break;
                }
                // Only the first G1Line among the point's children gets the direction. It traces
                // on its first Update, after this Start.
                item.gameObject.GetComponentInChildren<G1Line>().InitDirection = direction;
            }
        }
    }
}
