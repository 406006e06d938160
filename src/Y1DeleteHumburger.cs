/*
 * Drops the burger to world y -7 over DestroyDuration and then destroys it. AfterPack is set at
 * once, while bread generation resumes only after the drop ends.
 */
using DG.Tweening;
using UnityEngine;

public class Y1DeleteHumburger : MonoBehaviour
{
    [Header("脚本")]
    private CompareWithFoodOrder compareWithFoodOrder;
    public Y1GenerateBottum generateBottum;

    [Header("销毁汉堡的参数")]
    [SerializeField] private float DestroyDuration;

    private void Awake()
    {
        compareWithFoodOrder = GetComponent<CompareWithFoodOrder>();
    }

    public void DeleteHumburger()
    {
        transform.DOMoveY(-7,DestroyDuration).OnComplete(AfterComplete);
        compareWithFoodOrder.AfterPack = true;
    }

    private void AfterComplete()
    {
        generateBottum.GenerateBottum = true;
        Destroy(gameObject);
    }
}
