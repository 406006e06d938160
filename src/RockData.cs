using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RockDatas
{
    int ID;
    Vector2 position;
}
/// <summary>
/// Maps rock ID to last known position, for spacing checks by GenerateRock.
/// </summary>
public class RockData : MonoBehaviour
{
    [Header("储存rock的ID和位置(x, y)")]
    public Dictionary<int, Vector2> RockDatas;
    private void UpdatePosition()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Vector2 ChildPosition = transform.GetChild(i).position;
            // Child index is treated as ID; the update stops at the first index with no matching
            // key. Once rocks are removed, indexes and IDs no longer match.
            if (RockDatas.ContainsKey(i))
            {
                RockDatas[i] = ChildPosition;
            }
            else
            {
                return; 
            }
        }
    }
    private void Update()
    {
        UpdatePosition();
    }
}
