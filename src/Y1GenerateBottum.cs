/*
 * Each frame checks the GenerateBottum request flag and, when it is set, spawns one bread base
 * under GenerateParent, links it back to this script and to the player controller, and tweens it
 * down to y = -3.
 */
using UnityEngine;
using DG.Tweening;

public class Y1GenerateBottum : MonoBehaviour
{
    [Header("停止生成食物")]public bool StopGenerateFood;

    #region 生成面包底层
    [Tooltip("生成面包的父物体")] [SerializeField] Transform GenerateParent;
    [Tooltip("生成面包底座的时间")] [SerializeField] float GenerateDuration;
    [Space]
    [Header("生成面包底座")]
    [Tooltip("面包底座预制体")] public GameObject Bread_b;
    /// <summary>
    /// Counts spawned bases so each clone is named 0, 1, 2 and so on.
    /// </summary>
    int index = 0;
    //判断是否发生拖动
    public bool GenerateBottum;
    #endregion

    [Space][Header("PlayerControl")] public Y1PlayerControllor playerControllor;

    /// <summary>
    /// 生成面包底座
    /// </summary>
    private void Generate()
    {
        if (GenerateBottum)
        {
            var Bread= Instantiate(Bread_b);
            Bread.GetComponent<Y1DeliverFood>().generateBottum = this;
            Bread.transform.SetParent(GenerateParent);
            Bread.SetActive(true);
            Bread.name = index.ToString();
            index++;
            playerControllor.NewBreadBottom = Bread;
            // Clearing the flag here makes one request yield exactly one base; StopGenerateFood is
            // cleared only when the tween finishes.
            GenerateBottum = false;
            Bread.transform.DOMoveY(-3, GenerateDuration).OnComplete(FinishGenerate);   
        }
    }

    void FinishGenerate()
    {
        StopGenerateFood = false;
    }

    private void Update()
    {
        Generate();
    }
}
