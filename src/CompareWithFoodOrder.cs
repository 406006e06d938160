/*
 * Tracks how many cheese, meat, tomato and vegetable objects sit inside this object's 2D trigger
 * and turns those counts into remaining amounts on the order entries. Entering food is parented
 * here and counted, and exiting food is uncounted and unparented a frame later. Every Update, each
 * order entry gets its maximum minus the served count, never below zero, and is told to write it
 * out. Setting AfterPack freezes the counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CompareWithFoodOrder : MonoBehaviour
{
    [Header("订单")]
    public List<Y1FoodNumber> OrderList;
    [Header("订单比较")]
    public int[] ServingFoodNumberList;

    [Header("停止判断")]
    public bool AfterPack;
    private void Awake() 
    {
        ServingFoodNumberList = new int[4];
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject && !AfterPack)
        {
            if (collision.gameObject.tag == "Y1_Cheese")
            {
                collision.transform.parent = transform;
                ServingFoodNumberList[0] += 1;
            }
            if (collision.gameObject.tag == "Y1_Meat")
            {
                collision.transform.parent = transform;
                ServingFoodNumberList[1] += 1;
            }
            if (collision.gameObject.tag == "Y1_Tomato")
            {
                collision.transform.parent = transform;
                ServingFoodNumberList[2] += 1;
            }
            if (collision.gameObject.tag == "Y1_Vegetable")
            {
                collision.transform.parent = transform;
                ServingFoodNumberList[3] += 1;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject && !AfterPack)
        {
            if (collision.gameObject.tag == "Y1_Cheese")
            {
                // The child is detached one frame later rather than inside the exit callback.
                StartCoroutine(DelayedSetParent(collision));
                ServingFoodNumberList[0] -= 1;
            }
            if (collision.gameObject.tag == "Y1_Meat")
            {
                StartCoroutine(DelayedSetParent(collision));
                ServingFoodNumberList[1] -= 1;
            }
            if (collision.gameObject.tag == "Y1_Tomato")
            {
                StartCoroutine(DelayedSetParent(collision));
                ServingFoodNumberList[2] -= 1;
            }
            if (collision.gameObject.tag == "Y1_Vegetable")
            {
                StartCoroutine(DelayedSetParent(collision));
                ServingFoodNumberList[3] -= 1;
            }
        }
    }


    private IEnumerator DelayedSetParent(Collider2D child)
    {
        // 等待一帧
        yield return null;

        // 在下一帧设置父对象
        child.transform.SetParent(null);
    }

    private void CheckFoodInRange()
    {
        for (int x = 0; x < OrderList.Count; x++)
        {
            // With maxFoodNumber 3, serving 1 leaves 2 still needed, while serving 5 exceeds the
            // maximum and clamps to 0.
            if (ServingFoodNumberList[x] <= OrderList[x].maxFoodNumber)
            {
                OrderList[x].foodNumber = OrderList[x].maxFoodNumber - ServingFoodNumberList[x];
            }
            else
            {
                OrderList[x].foodNumber = 0;
            }

            OrderList[x].WriteFoodNumber();
        }
    }

    /// <summary>
    /// Recomputes every frame, so trigger changes show up on the next Update.
    /// </summary>
    private void Update()
    {
        CheckFoodInRange();
    }
}
