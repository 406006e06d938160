/*
 * Creates the target pattern by pressing random buttons of its grid OperationTimes times, at Start
 * and on each new round. It also reports which coordinates are lit.
 */
using System.Collections.Generic;
using UnityEngine;

public class B1ModelClick : MonoBehaviour
{
    public B1ButtonData buttonData;
    
    [Header("操作几次")]
    [SerializeField]private int OperationTimes;
    
    private void Start()
    {
        CreateModel();
    }
    
    //创建模型
    public void CreateModel ()
    {
        //点击设定次数的按钮
        for (int i = OperationTimes; i > 0; i--)
        {
            // A value of zero or below leaves the pattern unchanged.
            ClickAButton(ref buttonData.ButtonData);
        }
    }

    //获取当前的点亮按钮
    public List<Vector2> GetModelData ()
    {
        // Keys come out in dictionary order, and B1GameMode compares them element by element.
        List<Vector2> positions = new List<Vector2>();
        foreach (KeyValuePair<Vector2,B1LightUpButton> item in buttonData.ButtonData)
        {
            if(item.Value.isSelected)
                positions.Add(item.Key);
        }

        return positions;
    }
    
    //点亮
    //传入Dicctionary 随机小车Button进行调用接收明亮的坐标
    private void ClickAButton (ref Dictionary<Vector2,B1LightUpButton> buttonData)
    {
        // Int Random.Range excludes its upper bound, so both values fall in 1..3. The same cell
        // can be drawn twice, and two presses of one cell cancel each other out.
        int x = Random.Range(1, 4);
        int y = Random.Range(1, 4);
        
        buttonData.GetValueOrDefault(new Vector2(x, y)).Click();
    }
}
