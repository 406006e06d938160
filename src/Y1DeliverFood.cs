/*
 * Ships a finished burger and scores it. Deliver stops food spawning and drops a dynamic top
 * cover. When an object tagged Y1_Bread enters the trigger, DeliverCoroutine parents it here,
 * freezes the other stacked pieces, waits 1.5 s, then runs the conveyor scroll while moving this
 * object to world x 20. FinishDeliver then resumes bread generation and closes the order. It adds
 * or removes clock time by comparing the served counts with the order, flags the matching
 * animation, writes new numbers, and destroys this object along with everything parented to it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Y1DeliverFood : MonoBehaviour
{
    [Header("脚本")]
    public Y1GenerateBottum generateBottum;

    public Y1Clock Clock;
    public Transformer transformer;
    public SetAnim setAnim;
    public CustomerController customerController;
    private CompareWithFoodOrder compareWithFoodOrder;

    [Space]
    [Header("移动参数")]
    [Tooltip("移动时间")]
    [SerializeField] private float moveDuration;

    [Space]
    [Header("汉堡顶盖")]
    public GameObject HamburgerTopCover;

    [Header("数字控制")]
    public Y1NumberControl NumberControl;

    [Header("加时和减时")]
    [Tooltip("出货成功的加时")][SerializeField] private float addTime;
    [Tooltip("出货失败的减时")][SerializeField] private float reduceTime;

    private void Awake() {
        compareWithFoodOrder = GetComponent<CompareWithFoodOrder>();
    }

    public void Deliver()
    {
        generateBottum.StopGenerateFood = true;
        compareWithFoodOrder.AfterPack = true;
        GameObject HamburgerTopCoverObj  = Instantiate(HamburgerTopCover);
        // The copy's body is made dynamic so gravity moves it.
        HamburgerTopCoverObj.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        HamburgerTopCoverObj.SetActive(true);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject && collision.gameObject.tag == "Y1_Bread")
        {
            StartCoroutine(DeliverCoroutine(collision));
        }
    }

    private IEnumerator DeliverCoroutine(Collider2D collision)
    {
        collision.transform.parent = transform;
        SetChildrenStatic();
        yield return new  WaitForSeconds(1.5f);
        transformer.isTransforming = true;
        transform.DOMoveX(20, moveDuration).SetEase(Ease.Linear).OnComplete(FinishDeliver);
    }

    private void FinishDeliver()
    {
        transformer.isTransforming = false;
        generateBottum.GenerateBottum = true;
        customerController.CloseOrder();
        if (CheckFood())
        {
            Clock.timeCounter += addTime;
            setAnim.GenerateRight = true;
            Debug.Log("Success");
        }
        else
        {
            Clock.timeCounter -= reduceTime;
            setAnim.GenerateFalse = true;
            Debug.Log("Fail");
        }

        NumberControl.WriteNumber();
        Destroy(this.gameObject);
    }

    private bool CheckFood()
    {
        // Only the first four entries are compared, so both lists need at least four. For example,
        // served [1,0,2,1] against order [1,0,2,1] passes and earns addTime.
        for (int i = 0; i < 4; i++)
        {
            if (compareWithFoodOrder.ServingFoodNumberList[i] != NumberControl.RandomNumberList[i])
            {
                Debug.Log(i);
                Debug.Log(compareWithFoodOrder.ServingFoodNumberList[i].ToString() +" "+NumberControl.RandomNumberList[i].ToString());
                return false;
            }
        }

        return true;
    }
    
    private void SetChildrenStatic()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Every child other than Y1_Bread ones must have a Rigidbody2D, or this throws.
            if (!transform.GetChild(i).CompareTag("Y1_Bread"))
            {
                transform.GetChild(i).gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;

            }
        }
    }
}
