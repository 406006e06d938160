/*
 * Drives a TextMeshPro clock. Start loads the total time, and each frame while isCountDown is set
 * it counts down, writes minutes:seconds:hundredths and turns the text red at ten seconds or less.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UIElements;

public class Y1Clock : MonoBehaviour
{
    #region use variable
    private TextMeshProUGUI Text;
    [Tooltip("总的时间, 单位是秒")]public float time;
    [Tooltip("是否倒计时")] public bool isCountDown;
    [HideInInspector] public float timeCounter;
    #endregion   

    #region 几个一直变化的时间
    float hundredths;
    int minutes;
    int seconds;
    #endregion

    [Header("脚本")] public Board board; 

    private void Awake()
    {
        Text = GetComponent<TextMeshProUGUI>();
    }

    void Start()
    {
        SettimeCounter();
    }

    #region  倒计时控制
    /// <summary>
    /// Resets the counter to the full time and clears board.DoOnce; calling it again restarts the
    /// countdown.
    /// </summary>
    public void SettimeCounter()
    {
        //初始化时间
        timeCounter = time;
        board.DoOnce = false;
    }

    /// <summary>
    /// 计算出剩下的时间可以转换为的txt结构
    /// </summary>

    void CounterTime()
    {
        if (timeCounter > 0)
        {
            timeCounter = Mathf.Max(timeCounter - Time.deltaTime, 0);
        }
        else
        {
            // Once the counter reaches zero it stays there, and board.ViewOut is called on every
            // following frame while isCountDown stays true.
            timeCounter = 0;
            Debug.Log("结束");
            board.ViewOut();

        }

        // For 75.5 seconds left: seconds is 15, minutes is 1 and hundredths is 50, shown as
        // 01:15:50.
        seconds = Mathf.FloorToInt(timeCounter % 60);
        minutes = Mathf.FloorToInt(timeCounter / 60);
        hundredths = Mathf.FloorToInt((timeCounter - minutes * 60 - seconds) * 100);
        Text.text = minutes.ToString("00") + ":" + seconds.ToString("00") + ":" + hundredths.ToString("00");
    }

    void ChangeColor()
    {
        if(timeCounter<=10)
        {
            Text.color = Color.red;
        }
    }
    #endregion 
    void Update()
    {
        if (isCountDown)
        {
            CounterTime();
            ChangeColor();
        }
    }
}
