/*
 * Shows a strength bar while showSlider is set, which the pan controller does while charging, and
 * fills it at SlideSpeed per second. After release it waits WaitTime, then hides and empties the
 * bar. Update polls the flag each frame, isPressing makes the hide start only once per press, and
 * a new press cancels a pending hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Y1StrengthSlider : MonoBehaviour
{
    private CanvasGroup canvasGroup;
    private Slider slider;
    [Tooltip("显示slider")]public bool showSlider;
    [Tooltip("正在按")]private bool isPressing;
    [Tooltip("滑动速度")] [SerializeField] private float SlideSpeed;
    [Tooltip("隐藏前的等待时间")] [SerializeField] private float WaitTime;
    private Coroutine HideCoroutine;

    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        slider = GetComponent<Slider>();
    }

    private void ShowHandle()
    {
        if (showSlider == true)
        {
            // HideCoroutine stays set after the wait ends, so this branch also runs on the first
            // frame of each later press and resets the bar before it refills.
            if (HideCoroutine != null) //只要再次显示就停止隐藏的协程
            {
                StopCoroutine(HideCoroutine);
                HideCoroutine = null;
                canvasGroup.alpha = 0;//隐藏滑块
                slider.value = 0;//重置滑块的位置0
                isPressing = false;
            }
            //正常逻辑
            canvasGroup.alpha = 1;
            isPressing = true;
            MoveHandle();
        }
        else
        {
            if (HideCoroutine == null && isPressing)
            {
                HideCoroutine = StartCoroutine(WaitforHide());
                isPressing = false;
            }
        }
    }

    private void MoveHandle()
    {
        slider.value += SlideSpeed * Time.deltaTime;
    }

    private IEnumerator WaitforHide()
    {
        yield return new WaitForSeconds(WaitTime);
        canvasGroup.alpha = 0;//隐藏滑块
        slider.value = 0;//重置滑块的位置0
    }
    private void Update()
    {
        ShowHandle();
    }
}
