/*
 * Moves the player sideways from input and makes it jump with an upward impulse while JumpTime has
 * jumps left. Awake creates the input actions, OnEnable and OnDisable switch them on and off, and
 * Start hooks Jump to the jump action's started event. Entering a Rock-tagged trigger refills the
 * jumps to the maximum.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerControllor : MonoBehaviour
{
    [Header("脚本")]
    public JumpTime jumpTime;
    [Header("输入系统")]
    private InputSystem_Actions inputSystem;
    [Header("脚本代码")]
    private Rigidbody2D rb;
    [Tooltip("横向移动速度")]
    [SerializeField]
    private float moveSpeed;
    [Tooltip("跳跃力")]
    [SerializeField]
    private float jumpForce;
    [Tooltip("layer")]
    public LayerMask RockLayer;
    [SerializeField]
    private Vector2 Direciton;
    void Awake()
    {
        inputSystem = new InputSystem_Actions();
        rb = GetComponent<Rigidbody2D>();
    }
    private void Start()
    {
        inputSystem.GamePlay.Jump.started += Jump;
    }
    private void OnEnable()
    {
        inputSystem.Enable();
    }
    private void OnDisable()
    {
        inputSystem.Disable();
    }
    void Update()
    {
        HorizentalMove();
    }

    private void HorizentalMove()
    {
        Direciton = inputSystem.GamePlay.Move.ReadValue<Vector2>();
        // Sideways motion sets the position directly, e.g. speed 5, input 1 and 0.02 s move the
        // player 0.1 units. Vertical motion is left to the Rigidbody2D.
        transform.position = new Vector3(transform.position.x + Direciton.x * moveSpeed * Time.deltaTime, transform.position.y, transform.position.z);
    }
    private void Jump(InputAction.CallbackContext context)
    {
        if (jumpTime.jumpTimes > 0)
        {
            rb.AddForce(new Vector2(0, 1 * jumpForce), ForceMode2D.Impulse);
            jumpTime.jumpTimes--;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Rock"))
        {
            jumpTime.jumpTimes = jumpTime.MaxJumpTimes;
        }
    }
}
