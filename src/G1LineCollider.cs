/*
 * Copies a traced laser path into an EdgeCollider2D. InitCollider resets the path to the origin,
 * AddColliderPoints appends points, and SetColliderPoints pushes the list once the trace ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class G1LineCollider : MonoBehaviour
{
    private EdgeCollider2D edgeCollider2D;
    
    [HideInInspector]public List<Vector2> colliderpoints;

    private void Awake()
    {
        edgeCollider2D = GetComponent<EdgeCollider2D>();
    }

    public void InitCollider()
    {
        colliderpoints.Clear();
        //新增原点
        colliderpoints.Add(new Vector2(0,0));
        // Until SetColliderPoints runs, the collider holds only the origin.
        edgeCollider2D.SetPoints(colliderpoints);
    }

    public void AddColliderPoints(Vector2 point)
    {
        colliderpoints.Add(point);
    }

    public void SetColliderPoints()
    {
        edgeCollider2D.SetPoints(colliderpoints);
    }
}
