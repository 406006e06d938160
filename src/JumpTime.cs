/*
 * Rewrites the remaining jumps as "Jump n/max" every frame. PlayerControllor spends jumpTimes and
 * refills it to MaxJumpTimes.
 */
using TMPro;
using UnityEngine;

public class JumpTime : MonoBehaviour
{
    private TextMeshProUGUI Text;
    private PlayerControllor playerControllor;
    [Tooltip("跳跃次数 ")]
    public int MaxJumpTimes;
    [HideInInspector]
    public int jumpTimes;
    void Awake()
    {
        Text = GetComponent<TextMeshProUGUI>();
    }
    public void Write()
    {

        Text.text = "Jump " + jumpTimes.ToString() + "/" + MaxJumpTimes.ToString();
    }
    void Update()
    {
        Write();
    }
}
