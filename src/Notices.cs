/*
 * Fades a CanvasGroup in over Duration and out over half of it, returning early when alpha already
 * equals the target so no duplicate fade starts.
 */
using DG.Tweening;
using UnityEngine;

public class Notices : MonoBehaviour
{
    private CanvasGroup canvasGroup;

    [SerializeField]
    private float Duration;
    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void ShowNotice()
    {
        if (canvasGroup.alpha == 1) return;
        canvasGroup.DOFade(1, Duration).SetEase(Ease.OutCubic);
    }

    public void HideNotice()
    {
        if (canvasGroup.alpha == 0) return;
        canvasGroup.DOFade(0, Duration/2).SetEase(Ease.OutCubic);
    }
}
