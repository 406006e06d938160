using System.Collections.Generic;
using System.Text.RegularExpressions;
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
            // The ID is the number in the rock's name, as GenerateRock gives it; a rock whose key is
            // already removed is skipped.
            if (int.TryParse(Regex.Match(transform.GetChild(i).name, "\\d+").Value, out int ID) && RockDatas.ContainsKey(ID))
            {
                RockDatas[ID] = ChildPosition;
            }
        }
    }
    private void Update()
    {
        UpdatePosition();
    }
}
