/*
 * Adds a timed break to a falling rock. Entering any trigger, with no tag or layer check, starts a
 * countdown from FullTime. When the countdown runs out, the rock removes its key from RockData and
 * is destroyed. Update also runs the inherited fall and bottom check.
 */
using System.Text.RegularExpressions;
using UnityEngine;
public class Rock_Gray : Rock
{
    [SerializeField]
    private LayerMask playerLayer;
    [Header("计时器")]
    [SerializeField]
    private float FullTime;
    private bool StartDisable = false;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("触发");
        StartDisable = true;
    }
    private void DisableRock()
    {
        // FullTime itself is decremented, so the time left carries on from frame to frame.
        FullTime -= Time.deltaTime;
        if (FullTime <= 0)
        {
            int toDelete_ID = int.Parse(Regex.Matches(gameObject.name, "\\d+")[0].Value);
            rockData.RockDatas.Remove(toDelete_ID);
            Debug.Log(rockData.RockDatas.Count);
            Destroy(gameObject);
        }
    }
    private void Update()
    {
        Checksituation();
        VerticalMove();
        if (StartDisable)
        {
            DisableRock();
        }
    }
}
