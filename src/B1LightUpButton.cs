/*
 * Clicking a grid button toggles every button in its row and column. The state is kept in
 * isSelected and shown through the Image color. Click lets code press the button through the same
 * onClick path as the player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class B1LightUpButton : MonoBehaviour
{
    [Header("脚本")]
    private Button button;
    public B1ButtonData buttonData;
    [Header("位置")]
    public Vector2 position;
    [Header("被选中")]
    [Tooltip("是否被选中")]
    [HideInInspector]public bool isSelected;
    [Tooltip("被选中后的颜色")]
    public Color selectedColor;
    [Header("未被选中")]
    [Tooltip("未被选中时的颜色")]
    public Color unselectedColor;
    //获得脚本
    private void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(ToggleRowAndColumn);
    }

    //一横一竖点亮
    private void ToggleRowAndColumn()
    {
        // Assigned coordinates start at 1, so a zero position means B1ButtonData has not placed
        // this button yet, and nothing toggles.
        if (position != Vector2.zero)
        {
            foreach (KeyValuePair<Vector2,B1LightUpButton> item in buttonData.ButtonData)
            {
                // The clicked button matches both tests but flips only once. On a 3-by-3 grid,
                // pressing (2,2) flips (1,2), (2,1), (2,2), (2,3) and (3,2). Colors come from the
                // clicked button, not the target.
                if(item.Key.x == position.x || item.Key.y == position.y)
                    //是否被点亮
                    if (item.Value.isSelected == false)
                    {
                        //改为点亮状态
                        item.Value.gameObject.GetComponent<Image>().color = selectedColor;
                        item.Value.isSelected = true;
                    }
                    else
                    {
                        //取消点亮状态
                        item.Value.gameObject.GetComponent<Image>().color = unselectedColor;
                        item.Value.isSelected = false;
                    }
            }
        }
    }

    //点击
    public void Click()
    {
        // Runs the same listeners as a player click, including ToggleRowAndColumn.
        button.onClick.Invoke();
    }
}
