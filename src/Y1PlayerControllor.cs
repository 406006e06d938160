/*
 * Turns presses of the pan input into a spinning pan and into tap gestures. The input callbacks
 * only record flags and times, and Update then runs the tap check and the pan state machine every
 * frame. Holding the button winds the pan backwards after a delay and shows the strength slider.
 * Releasing launches it forward with speed proportional to the hold, lets the spin run down, then
 * tweens the rotation back to zero. Presses that start within MaxTimeInterval of each other are
 * counted, so two deliver food from NewBreadBottom and three delete the burger.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Serialization;

public class Y1PlayerControllor : MonoBehaviour
{
    private InputSystem_Actions inputSystem;
    private AudioSource audioSource;

    [Header("脚本")] 
    private Rigidbody2D rb;

    public Y1StrengthSlider strengthSlider;
    public ShakeCamera shakeCamera;

    [Header("蓄力")] 
    [Tooltip("蓄力速度")] 
    [SerializeField] private float chargeSpeed;

    [Header("蓄力时间")] 
    [Tooltip("蓄力部分")]
    private float _startChargeTime;

    private float _endChargeTime;
    private float _chargeTime;
    [Tooltip("双击和三击")]
    private float _lastBeforeLastStartChargeTime;

    private float _lastStartChargeTime;
    /// <summary>
    /// Each press that begins within MaxTimeInterval of the previous press adds 1, and only
    /// CheckClickCount or DoubbleCheck set it back to 1.
    /// </summary>
    private int _clickCount = 1; // 双击信号
    private bool _doubleChecking;

    [HideInInspector]
    public GameObject  NewBreadBottom;
    
    [SerializeField][Tooltip("双击和三击的最大时间间隔")] private float MaxTimeInterval;
    /// <summary>
    /// Charging begins only once this reaches zero, so a tap shorter than MaxTimeInterval never
    /// winds the pan back.
    /// </summary>
    private float timeCounter; //双击和三击的计时器

    [Header("生成底座")]
    public Y1GenerateBottum generateBottum;
    [Tooltip("开始蓄力")]
    private bool StartCharge;

    [SerializeField][Tooltip("最大蓄力时间")] private float MaxChargeTime;
    /// <summary>
    /// Reset to MaxChargeTime on release, and negative once a hold outlasts MaxTimeInterval plus
    /// MaxChargeTime.
    /// </summary>
    [HideInInspector][Tooltip("蓄力时间")]public float ChargeTime;

    [Tooltip("结束蓄力")]
    private bool EndCharge;
    public bool isCharging = false;

    [Space] [Header("发射")] 
    [Tooltip("速度倍率")] 
    [SerializeField] private float SpeedMultiplier;
    
    
    [Header("Pan恢复")]
    private bool _panRecover;
    [SerializeField] private float _panRecoverTime;
    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        audioSource = GetComponent<AudioSource>();
        inputSystem = new InputSystem_Actions();

        inputSystem.GamePlay.Y_1pan.started += PanStartCharge;
        inputSystem.GamePlay.Y_1pan.canceled += PanEndCharge;

        timeCounter = MaxTimeInterval;
        ChargeTime = MaxChargeTime;
    }

    private void OnEnable()
    {
        inputSystem.Enable();
    }

    private void OnDisable()
    {
        inputSystem.Disable();
        // Disabling stops the check's coroutine, so a new one may start when enabled again.
        _doubleChecking = false;
    }

    private void PanStartCharge(InputAction.CallbackContext context)
    {
        StartCharge = true;
        _startChargeTime = Time.time;
        
        //处理双击和三击相关的时间计算
        DoubleClickControl(ref _lastStartChargeTime,ref _startChargeTime);
    }

    private void PanEndCharge(InputAction.CallbackContext context)
    {
        StartCharge = false;
        EndCharge = true;
        //关闭滑块
        strengthSlider.showSlider = false;
        _endChargeTime = Time.time;
    }

    /// <summary>
    /// 双击和三击的控制
    /// </summary>
    /// <param name="LastStartTime">传入上次开始的时间</param>
    /// <param name="StartTime">传入这次开始的时间</param>
    public void DoubleClickControl(ref float LastStartTime,ref float StartTime)
    {
        // Compares press starts, not releases; with MaxTimeInterval 0.3, presses at 1.0 and 1.2
        // add a count, while presses at 1.0 and 1.5 leave it unchanged.
        if (StartTime - LastStartTime < MaxTimeInterval)//在时间间隔内
        {
            _clickCount++;//计数加1
        }
        LastStartTime = Time.time; //将这次更新to上次的时间
    }

    /// <summary>
    /// 外部调用的锅的控制
    /// </summary>
    public void PanControl(ref bool startcharge,ref bool endcharge)
    {
        // The flags come in by ref so that the release branch can clear EndCharge and launch only
        // once per release.
        if (startcharge && !endcharge)//在开始平底锅的triggered时
        {
            inCharging();
        }
        else if (!startcharge && endcharge)//取消平底锅的triggered时
        {
            //蓄力超过最大时间就以最大时间计算
            //同时规定交互的时间必须大于多久
            if (ChargeTime<0)
            {
                // A hold past the limit launches as if it had lasted twice MaxChargeTime.
                _chargeTime = MaxChargeTime * 2;
            }
            else
            {
                // A 0.5 s hold gives _chargeTime 0.5, so the launch spin is 0.5 times
                // SpeedMultiplier.
                _chargeTime = _endChargeTime - _startChargeTime;//计算此次锅的持续时间
            }
            
            //系数初始化
            timeCounter = MaxTimeInterval;
            ChargeTime = MaxChargeTime;
            
            //让平底锅动起来
            rb.angularVelocity = _chargeTime * SpeedMultiplier;
            
            //触发下降
            _panRecover = true;
            endcharge = false;//防止持续赋值
        }
        else
        {
            // Reached when the pan is idle or spinning down, and also when both flags are set at
            // once.
            isCharging = false;
            //平底锅下降
            if (_panRecover)
            {
                // _chargeTime becomes the spin countdown at four times real time, so the 0.5 s
                // hold above spins for 0.125 s and a maxed hold spins for MaxChargeTime / 2 s.
                _chargeTime -= Time.deltaTime * 4;
                if (_chargeTime <= 0)
                {
                    rb.angularVelocity = 0;
                    _startChargeTime = _endChargeTime = _chargeTime = 0;//重置时间
                    // The tween alone rotates the pan back; the coroutine only waits out
                    // _panRecoverTime.
                    StartCoroutine(PanRecover());
                    _panRecover = false;
                }
            }
        }
    }    

    /// <summary>
    /// 技能状态
    /// </summary>
    private void inCharging()
    {
        //如果平底锅发射冷却好了，再允许蓄力
        //在冷却时允许上一次的移动
        timeCounter -= Time.deltaTime;
        if (timeCounter <= 0)
        {
            // While this allowance lasts, the angular velocity drops by chargeSpeed per second,
            // and once it is used up the pan is held still until release.
            ChargeTime -= Time.deltaTime;
            if (ChargeTime >= 0)
            {
                rb.angularVelocity -= chargeSpeed * Time.deltaTime;
                isCharging = true;
                strengthSlider.showSlider = true;
            }
            else
            {
                rb.angularVelocity = 0;
            }
        }  
    }

    /// <summary>
    /// 平底锅下降
    /// </summary>
    private IEnumerator PanRecover()
    {
        transform.DOLocalRotate(new Vector3(0, 0, 0),_panRecoverTime);
        yield return new WaitForSeconds(_panRecoverTime);
    }
    
    /// <summary>
    /// 点击次数检测
    /// </summary>
    public void CheckClickCount()
    {
        // Both tap actions are skipped while StopGenerateFood is true, and the count then stays as
        // it is. One double-tap check runs at a time.
        if (_clickCount == 2 && !generateBottum.StopGenerateFood && !_doubleChecking) //双击了！起飞！
        {
            // Set before starting so that later frames with the count still at 2 start no second
            // wait.
            _doubleChecking = true;
            StartCoroutine(DoubbleCheck());
        }
        else if (_clickCount == 3 && !generateBottum.StopGenerateFood) //三击删除汉堡
        {
                NewBreadBottom.GetComponent<Y1DeleteHumburger>().DeleteHumburger();
                _clickCount = 1;
        }
        else if (_clickCount > 3) //多于三击不算
        {
            _clickCount = 1;
        }
    } 
    
    /// <summary>
    /// 双击检测
    /// </summary>
    private IEnumerator DoubbleCheck()
    {
        // The wait lets a third press raise the count to 3, so that the triple-tap branch runs and
        // the delivery below is skipped.
        yield return new WaitForSeconds(MaxTimeInterval);
        if (_clickCount == 2) //双击了！起飞！
        {
            NewBreadBottom.GetComponent<Y1DeliverFood>().Deliver();
            audioSource.Play();
            shakeCamera.ScaleDown();
        }
        _clickCount = 1;
        _doubleChecking = false;
    }
    
    private void Update()
    {
        CheckClickCount();
        PanControl(ref StartCharge, ref EndCharge);
    }
}
