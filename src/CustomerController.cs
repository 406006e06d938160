/*
 * Runs one round around a customer figure. InView slides the figure in, and half way through that
 * move InViewComplete slides and fades in the order panel. When the panel slide ends, GameStart
 * switches on food spawning, the clock, bread generation, notices and music. GameEnd switches all
 * of these off, clears spawned objects and reloads scene 0. Start and End are public flags other
 * scripts read, and End makes each food destroy itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CustomerController : MonoBehaviour
{
    private Coroutine generateFoodsCoroutine;
    [Header("脚本")]
    public GenerateFoods generateFoods;
    public Y1GenerateBottum generateBottum;
    public Y1Clock Clock;
    public Notices notices;
    public PlayMusic playMusic;
    public GenerateParent generateParent;
    
    [Header("figure")]
    [SerializeField]
    [Tooltip("original position")]
    private Vector3 originalPosition;

    [SerializeField]
    [Tooltip("target position")]
    private Vector3 targetPosition;

    [SerializeField]
    [Tooltip("delay time")]
    private float Duration;
    
    [Header("Order")]
    [SerializeField]
    [Tooltip("order original position")]
    private Vector3 orderOriginalPosition;

    [SerializeField]
    [Tooltip("order target position")]
    private Vector3 orderTargetPosition;

    [SerializeField]
    [Tooltip("order delay time")]
    private float orderDuration;
    
    [HideInInspector]
    [Tooltip("Start")]
    public bool Start;

    [HideInInspector]
    [Tooltip("End")]
    public bool End;
    
    public void InView()
    {
        transform.DOMove(targetPosition, Duration).SetEase(Ease.OutBack);
        DOVirtual.DelayedCall(Duration*0.5f, InViewComplete);
    }

    public void OutView()
    {
        transform.DOMove(originalPosition, Duration).SetEase(Ease.OutBack);
        CloseOrder();
    }

    private void InViewComplete()
    {
        // GetComponentInChildren also searches this object itself, so the panel moved is the first
        // RectTransform found on this object or below it.
        GetComponentInChildren<RectTransform>().DOAnchorPos(orderTargetPosition, orderDuration).SetEase(Ease.OutBack)
            .OnComplete(GameStart);
        GetComponentInChildren<CanvasGroup>().DOFade(1, orderDuration * 2);
    }

    private void GameStart()
    {
        Start = true;
        // Random.Range with ints excludes the upper bound, so the first food is any valid index of
        // Foods.
        generateFoods.index = Random.Range(0, generateFoods.Foods.Count);
        // InGame must be true before Generate starts, because its loop exits as soon as it reads
        // false.
        generateFoods.InGame = true;
        // The null check keeps a second GameStart call from running two spawn loops at once.
        if (generateFoodsCoroutine == null)
        {
            generateFoodsCoroutine = StartCoroutine(generateFoods.Generate());
        }
        Clock.isCountDown = true;
        Clock.SettimeCounter();
        generateBottum.GenerateBottum = true;
        notices.ShowNotice();
        playMusic.Play();
    }

    public void GameEnd()
    {
        End = true;
        generateFoods.InGame = false;
        StopCoroutine(generateFoodsCoroutine);
        generateFoodsCoroutine = null;
        Clock.isCountDown = false;
        generateBottum.GenerateBottum = false;
        generateParent.DestoryChildren();
        notices.HideNotice();
        playMusic.Stop();
        SceneManager.LoadScene(0);
    }
    
    public void CloseOrder()
    {
        GetComponentInChildren<RectTransform>().DOAnchorPos(orderOriginalPosition, orderDuration).SetEase(Ease.OutBack);
        GetComponentInChildren<CanvasGroup>().DOFade(0, 0.2f);
    }

    public void OpenOrder()
    {
        GetComponentInChildren<RectTransform>().DOAnchorPos(orderTargetPosition, orderDuration).SetEase(Ease.OutBack);
        GetComponentInChildren<CanvasGroup>().DOFade(1, 0.2f);
    }
}
