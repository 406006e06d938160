/*
 * Each frame, compares the player's lit buttons with the generated target pattern. On a match, it
 * locks both grids and advances the progress slider. After WaitDuration it generates a new target,
 * clears the player grid and unlocks both grids.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class B1GameMode : MonoBehaviour
{
    private Coroutine WinCoroutine;
    [Header("Player")] //
    public B1ButtonData Player;
    public B1ResetPlayer ResetPlayer;
    public B1InteractControllr playerInteract;
    [Header("Model")] //
    public B1ModelClick ModelClick;
    public B1InteractControllr modelInteract;
    [Header("Slider")] //
    public B1SliderRate sliderRate;
    [Space]
    [Header("Win")] //
    [Tooltip("等待时间")]
    public float WaitDuration;

    //判断胜利
    private void CheckWin ()
    {
        //获得玩家选择按钮的坐标
        List<Vector2> positions = new List<Vector2>();
        // SequenceEqual is order-sensitive, so a match needs both grids to enumerate their lit
        // coordinates in the same order, not just the same set.
        foreach (KeyValuePair<Vector2,B1LightUpButton> item in Player.ButtonData)
        {
            if(item.Value.isSelected)
                positions.Add(item.Key);
        }
        //判断序列中所含元素是否相等
        if (positions.SequenceEqual(ModelClick.GetModelData())&&WinCoroutine == null)
        {
            // The null test beside SequenceEqual stops Update from starting a second Win while the
            // wait is still running.
            WinCoroutine = StartCoroutine(Win());
        }
    }
    //胜利情况
    IEnumerator Win()
    {
        playerInteract.UnInteractable();
        modelInteract.UnInteractable();
        sliderRate.SliderUp();
        yield return new WaitForSeconds(WaitDuration);
        // The new random presses land on top of the model's current lights, which are not cleared
        // first.
        ModelClick.CreateModel();
        ResetPlayer.ResetPlayer();
        playerInteract.Interactable();
        modelInteract.Interactable();
        // Clearing the handle lets the next match start a new Win.
        WinCoroutine = null;
    }
    private void Update()
    {
        CheckWin();
    }
}
