/*
 * Zooms and pans a Cinemachine camera while the player charges, and undoes it otherwise. Update
 * polls the player controller each frame and calls Focus or Recover. Each pair of tweeners acts as
 * a started flag: a tween reference stays non-null until the opposite method clears it, so each
 * effect is built once per charge or release rather than every frame. Focus cancels recovery and
 * Recover cancels focus before either starts its own tweens.
 */
using Cinemachine;
using DG.Tweening;
using UnityEngine;

public class CameraFocus : MonoBehaviour
{
    private CinemachineVirtualCamera virtualCamera;
    [Header("脚本")]
    public Y1PlayerControllor playerControllor;

    [Header("Look at")]
    public GameObject LookAtObject;

    public Vector3 Panposition;
    
    [Header("两个DOTween")]
    private Tweener FocusMoveTweener;
    [Header("两个DOTween")]
    private Tweener FocusScaleUpTweener;

    private Tweener RecoverMoveTweener;

    private Tweener RecoverScaledownTweener;

    [Space]
    [Header("移动")]
    [SerializeField]
    [Tooltip("Focus移动时间")]
    private float FocusDuration;

    [SerializeField]
    [Tooltip("Recover移动时间")]
    private float RecoverDuration;
    private void Awake()
    {
        virtualCamera  = GetComponent<CinemachineVirtualCamera>();
    }

    public void Focus()
    {
        if (RecoverScaledownTweener != null)
        {
            RecoverScaledownTweener.Kill();
            RecoverScaledownTweener = null;
        }

        if (RecoverMoveTweener != null)
        {
            RecoverMoveTweener.Kill();
            RecoverMoveTweener = null;
        }
        
        // The target size is the current size minus 1, so if a Recover was cut off at 4.6 the new
        // target is 3.6. With FocusDuration 2 the pan takes 1 s and the zoom 0.5 s.
        if (FocusMoveTweener == null && FocusScaleUpTweener == null)
        {
            FocusMoveTweener = LookAtObject.transform.DOMove(Panposition, FocusDuration / 2);

            FocusScaleUpTweener = DOTween.To(() => virtualCamera.m_Lens.OrthographicSize,
                    x => virtualCamera.m_Lens.OrthographicSize = x,
                    virtualCamera.m_Lens.OrthographicSize - 1, FocusDuration /4);
        }

    }

    public void Recover()
    {
        if (FocusMoveTweener != null && FocusScaleUpTweener != null)
        {
            FocusMoveTweener.Kill();
            FocusScaleUpTweener.Kill();
            FocusMoveTweener = null;
            FocusScaleUpTweener = null;
        }

        if (RecoverScaledownTweener == null && RecoverMoveTweener == null)
        {
            // Each recovery tween is skipped when its value is already in place, which leaves its
            // reference null so the check above runs again next frame.
            if (Mathf.Abs(LookAtObject.transform.position.x) > 0.01f)
            {
                RecoverMoveTweener = LookAtObject.transform.DOMove(Vector3.zero, RecoverDuration);
            }

            if (virtualCamera.m_Lens.OrthographicSize < 5f)
            {
                RecoverScaledownTweener = DOTween.To(() => virtualCamera.m_Lens.OrthographicSize,
                    x => virtualCamera.m_Lens.OrthographicSize = x,
                    5f, RecoverDuration / 2);
            }
          
        }
    }

    private void Update()
    {
        // Charging with a negative ChargeTime calls neither method.
        if (playerControllor.isCharging && playerControllor.ChargeTime >= 0)
        {
            Focus();
        }
        else if(!playerControllor.isCharging)
        {
            Recover();
        }
    }
}
