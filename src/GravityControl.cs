/*
 * Raises VerticalSpeed by _addSpeed every FullTime seconds. Timecounter starts at zero, so the
 * first raise happens on the first frame. GenerateRock reads the value when it spawns each rock.
 */
using UnityEngine;

public class GravityControl : MonoBehaviour
{
    [Tooltip("垂直速度")]
    public float VerticalSpeed;

    [Tooltip("每次增加的速度")]
    [SerializeField]
    private float _addSpeed;

    [Header("计时器")]
    [Range(0,5)]
    [SerializeField]
    private float FullTime;
    private float Timecounter;
    private void ChangeGravity()
    {
        Timecounter -= Time.deltaTime;
        if (Timecounter < 0)
        {
            VerticalSpeed += _addSpeed;
            Timecounter = FullTime;
        }

    }
    void Update()
    {
        ChangeGravity();
    }
}
