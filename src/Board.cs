/*
 * Animates a clickable board through a show-and-hide cycle with DOTween and signals the customer
 * controller at each stage. A click spins the board edge-on and back, then after 0.8 s drops it
 * with a bounce to TargetPositionY and calls InView. ViewOut raises it back and calls OutView
 * after 0.5 s. Once the board has risen it spins again, restoring sprites[0], and then calls
 * GameEnd.
 */
using UnityEngine;
using DG.Tweening;

public class Board : MonoBehaviour
{
    [Header("脚本")]
    public CustomerController customerController;
    [Header(" rotate the board")]
    [SerializeField]
    private System.Collections.Generic.List<Sprite> sprites;
    public GameObject Word;
    [Header(" Moving board")]
    [SerializeField]
    private float Duration;
    [Header("PositionY")]
    private float OriginalPositionY;
    [SerializeField]
    private float TargetPositionY;
    [HideInInspector]
    public bool DoOnce;
    private void Awake()
    {
        // The starting height in the scene is where ViewOut sends the board back to.
        OriginalPositionY = transform.position.y;
    }
    private void OnMouseEnter()
    {
        Word.transform.DOScale(1.02f, 0.1f);
    }
    private void OnMouseExit()
    {
        Word.transform.DOScale(1.00f, 0.1f);
    }
    private void OnMouseUpAsButton()
    {
        transform.DORotate(new Vector3(0, 90, 0), 0.3f).onComplete += () =>
        {
            transform.DORotate(new Vector3(0, 0, 0), 0.3f).OnComplete(() =>
            {
                DOVirtual.DelayedCall(0.8f, ViewIn);   
            });
            // This runs when the first 90-degree turn ends, so sprites[1] appears while the board
            // is edge-on and the return turn started above is playing.
            Word.GetComponent<SpriteRenderer>().sprite = sprites[1];};

    }
    private void ViewIn()
    {
        transform.DOMoveY(TargetPositionY, Duration).SetEase(Ease.OutBounce).OnComplete(customerController.InView);
    }
    public void ViewOut()
    {
        if (DoOnce)
        {
            return;
        }
        // The flag is set before tweening, so repeat calls do nothing until other code clears
        // DoOnce.
        DoOnce = true;
        // Rising takes twice Duration, e.g. 2 s when Duration is 1.
        transform.DOMoveY(OriginalPositionY, Duration * 2).SetEase(Ease.InBounce)
            .OnComplete(() =>
        {
            DOVirtual.DelayedCall(0.8f, Rotate);
        });
        DOVirtual.DelayedCall(0.5f, customerController.OutView);
        
    }
    private void Rotate()
    {
        Debug.Log("Rotate");
        transform.DORotate(new Vector3(0, -90, 0), 0.3f).onComplete += () =>
        {
            transform.DORotate(new Vector3(0, 0, 0), 0.3f).OnComplete(customerController.GameEnd);
            Word.GetComponent<SpriteRenderer>().sprite = sprites[0];
        };
    }
}
