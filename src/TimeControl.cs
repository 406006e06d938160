/*
 * Freezes scaled game time with FrozenTime and restores normal speed with UnfrozenTime.
 */
using UnityEngine;

public class TimeControl : MonoBehaviour
{
    public void FrozenTime()
    {
        Time.timeScale = 0;
    }
    public void UnfrozenTime()
    {
        Time.timeScale = 1;
    }
}
