/*
 * Builds a grid-coordinate lookup for the light-up buttons listed in the inspector. It is filled
 * once in Awake, so other components read ButtonData and each button knows its own position.
 */
using System.Collections.Generic;
using UnityEngine;

public class B1ButtonData : MonoBehaviour
{
    [Header("Button组件")]
    public List<B1LightUpButton> ButtonList;
    public Dictionary<Vector2,B1LightUpButton> ButtonData;
    private void Awake()
    {
        //将每个Button写入到Dict<Vecter2,Button>中
        //Vector2的数值为自己设定
        WriteInData(ref ButtonList);
    }
    
    /// <summary>
    /// Coordinates follow list order, three buttons per row. The first value counts rows and the
    /// second counts columns, both from 1, so the sixth button gets (2,3).
    /// </summary>
    private void WriteInData (ref List<B1LightUpButton> buttonList)
    {
        int x = 1;
        int y = 1;
        ButtonData = new Dictionary<Vector2, B1LightUpButton>();
        foreach (B1LightUpButton item in buttonList)
        {
            ButtonData.Add(new Vector2(y,x), item);
            item.position = new Vector2(y,x);
            x++;
            if (x > 3)
            {
                x = 1;
                y++;
            }
        }
    }
}
