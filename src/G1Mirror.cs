/*
 * Holds data for a placed mirror. G1Button finds a mirror by matching MyPositionNumber.
 */
using UnityEngine;
using TMPro;

public class G1Mirror : MonoBehaviour
{
    [Tooltip("数字位置坐标")]
    [HideInInspector]public Vector2 MyPositionNumber;
    
    [Tooltip("距离最近的反射点的所在的线")]
    [HideInInspector]public G1Line MyLine;
    
    [Tooltip("距离最近的反射点坐标的索引")]
    [HideInInspector]public int ClosestPointIndex = -1;

    public void RemoveThePoint()
    {
    }
}
