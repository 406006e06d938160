/*
 * Shows one food's required count as text. The TextMeshPro component is cached in Awake, so
 * WriteFoodNumber works only after that.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UIElements;

public class Y1FoodNumber : MonoBehaviour
{
    #region 变量
    private TextMeshProUGUI Text;
    [Tooltip("对食物的需求量")]public int foodNumber;
    [Tooltip("最大食物量")] public int maxFoodNumber; 
    #endregion
    private void Awake()
    {
        Text = GetComponent<TextMeshProUGUI>();
    }

    #region write number control
    public void WriteFoodNumber()
    {
        Text.text = foodNumber.ToString();
    }
    #endregion
}
