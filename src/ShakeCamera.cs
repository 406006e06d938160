/*
 * Provides two camera effects. ScaleDown tweens the orthographic size to size and then back to the
 * size recorded in Awake, each leg taking duration. shake nudges the follow target down and back.
 */
using Cinemachine;
using DG.Tweening;
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
    private CinemachineVirtualCamera virtualCamera;
    
    [Header("ScaleDown")]
    private float originalSize;
    [SerializeField][Tooltip("scale down duration")] private float duration;
    [SerializeField][Tooltip("scale down size")] private float size;

    [Header("Shake")]
    public GameObject CameraFollower;

    private void Awake()
    {
        virtualCamera  = GetComponent<CinemachineVirtualCamera>();
        originalSize = virtualCamera.m_Lens.OrthographicSize;
    }
    
    public void ScaleDown()
    {
        DOTween.To(() => virtualCamera.m_Lens.OrthographicSize,
                x => virtualCamera.m_Lens.OrthographicSize = x,
                size, duration).SetEase(Ease.InOutQuad)
            .OnComplete(() =>
            {
                DOTween.To(() => virtualCamera.m_Lens.OrthographicSize,
                        x => virtualCamera.m_Lens.OrthographicSize = x,
                        originalSize, duration)
                    .SetEase(Ease.InOutQuad);
            });
    }

    public void shake()
    {
        // DOMoveY sets an absolute world y, so the follower dips to -0.08 and returns to 0 over
        // 0.2 s in total, whatever its starting height.
        CameraFollower.transform.DOMoveY(-0.08f,0.1f).OnComplete(() =>
        { 
            CameraFollower.transform.DOMoveY(0, 0.1f);
        });
    }
}
