/*
 * Builds a random order of up to four food counts and copies each into RandomNumberList and into
 * the matching Y1FoodNumber display, which then redraws.
 */
using UnityEngine;
using System.Collections.Generic;

public class Y1NumberControl : MonoBehaviour
{

    #region Y1FoodNumber的列表
    [Header("food的数量")][Tooltip("数字的显示框")] public List<Y1FoodNumber> Foods;
    #endregion

    #region lenmit
    [Tooltip("food数量综合的上线")] public int MaxNumberOfFoods ;
    [Tooltip("单个food的数量上线")][Range(1, 3)][SerializeField] private int MaxNumberOfFood;
    #endregion

    #region food number management
    [Header("随机生成的数字")] public int[] RandomNumberList;
    #endregion

    private void Start()
    {
        RandomNumberList = new int[4];
        WriteNumber();
    }

    #region 生产随机订单
    /// <summary>
    /// 生产随机的订单
    /// </summary>
    int[] BuildOrder()
    { 
        var list = new int[4];
        // The integer Random.Range excludes its upper bound, so the budget runs from
        // MaxNumberOfFoods - 2 to MaxNumberOfFoods, and each food draws 1 to MaxNumberOfFood from
        // it.
        var budget = Random.Range(MaxNumberOfFoods - 2, MaxNumberOfFoods + 1);

        for (int i = 0; i < Foods.Count; i++)
        {
            var count = Random.Range(1, MaxNumberOfFood+1);
            // A count is kept only if some budget stays left: with a budget of 5 and draws of 2, 2
            // and 1, the third slot gets 0 because 1 - 1 is not above zero.
            if (budget - count > 0)
            {
                budget -= count;
                list[i] = count;
            }
            else
            {
                list[i] = 0;
            } 
        }
        return list;
    }
    #endregion

    #region 写入订单情况
    /// <summary>
    /// 写入订单
    /// </summary>
    public void WriteNumber()
    {
        var order = BuildOrder();
        for (int i = 0; i < Foods.Count; i++)
        {
            Foods[i].maxFoodNumber = Foods[i].foodNumber = RandomNumberList[i] = order[i];
            Foods[i].WriteFoodNumber();
        }
    }
    #endregion
}
