/*
 * Fills a progress slider by one step per cleared round using a DOTween animation, and logs a
 * message whenever the slider is full.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class B1SliderRate : MonoBehaviour
{
    private Slider slider;
    [Header("需要过几关")]
    [SerializeField]private int rate;

    private float _targetValue;

    private void Awake()
    {
        slider = GetComponent<Slider>();
        slider.value = 0;
    }

    public void SliderUp()
    {
        // Each call adds 1/rate to the target, so with rate 4 the targets are 0.25, 0.5, 0.75, 1.
        // Tweening from the current value keeps steps from being lost if a tween is still running.
        _targetValue  += 1f / rate;
        DOTween.To(() => slider.value, x => slider.value = x ,_targetValue, 1f);
    }

    private void FinishGame()
    {
        if (slider.value >= 1f)
        {
            Debug.Log("Congratulations, you have finished the game!");
        }
    }

    private void Update()
    {
        FinishGame();
    }
}
