/*
 * Tests a grid puzzle. Clicking a button toggles every button in its row and column, and a model
 * grid shows a random target built from real clicks. The constructor resets the shared engine
 * world, seeds Random and builds the scene. It records the position of every model-grid click, so
 * a test can replay those clicks on the player grid and reach the same target. One engine step
 * then lets the model set its first round before any test runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

public class B1Tests
{
    private readonly B1ButtonData player, model;
    private readonly List<Vector2> modelClicks = new List<Vector2>();

    public B1Tests()
    {
        Engine.Reset();
        // Seeded: a new round's clicks can undo the last target, and a blank target is won at once.
        Random.InitState(1);
        B1Scene.Build();
        player = GameObject.Find("PlayerGrid").GetComponent<B1ButtonData>();
        model = GameObject.Find("ModelGrid").GetComponent<B1ButtonData>();
        // Toggles commute and a second toggle undoes the first. So replaying these positions in
        // any order lights the player grid exactly like the model.
        foreach (var button in model.ButtonList) button.GetComponent<Button>().onClick.AddListener(() => modelClicks.Add(button.position));
        Engine.Step(0.01f);
    }

    private static Vector2[] Lit(B1ButtonData grid) => grid.ButtonList.Where(b => b.isSelected).Select(b => b.position).ToArray();

    private void CopyModel() => modelClicks.ForEach(p => B1Scene.Click(player.ButtonData[p]));

    [Fact]
    public void ClickingAPlayerButtonTogglesItsRowAndColumn()
    {
        B1Scene.Click(player.ButtonData[new Vector2(2, 3)]);
        // Clicking (2, 3) lights row y = 3 and column x = 2. Clicking (2, 1) then flips (1, 1),
        // (2, 1), (3, 1), (2, 2) and (2, 3) once each, including the clicked cell. That leaves
        // only the four corners lit.
        Assert.Equal(new[] { new Vector2(1, 3), new Vector2(2, 1), new Vector2(2, 2), new Vector2(2, 3), new Vector2(3, 3) }, Lit(player));
        Assert.All(player.ButtonList, b => Assert.Equal(b.isSelected ? B1Scene.Lit : B1Scene.Unlit, b.GetComponent<Image>().color));
        B1Scene.Click(player.ButtonData[new Vector2(2, 1)]);
        Assert.Equal(new[] { new Vector2(1, 1), new Vector2(1, 3), new Vector2(3, 1), new Vector2(3, 3) }, Lit(player));

        var unplaced = player.ButtonData[new Vector2(1, 2)];
        // A button moved to (0, 0) shares no row or column with any button, not even its old one.
        // The lit count therefore stays at 4.
        unplaced.position = Vector2.zero;
        B1Scene.Click(unplaced);
        Assert.Equal(4, Lit(player).Length);
    }

    [Fact]
    public void TheModelStartsWithARandomTargetOfOperationTimesClicks()
    {
        Assert.Equal(3, modelClicks.Count);
        // A button is expected to be lit when an odd number of the three seeded clicks share its
        // row or column. A click on the button itself counts only once.
        var expected = model.ButtonList.Where(b => modelClicks.Count(c => c.x == b.position.x || c.y == b.position.y) % 2 == 1);
        Assert.Equal(expected.Select(b => b.position), Lit(model));
    }

    [Fact]
    public void AWinLocksFillsTheBarThenSetsANewRound()
    {
        var slider = GameObject.Find("Slider").GetComponent<Slider>();
        int playerClicks = 0;
        player.ButtonList.ForEach(b => b.GetComponent<Button>().onClick.AddListener(() => playerClicks++));
        CopyModel();
        Engine.Step(0.01f);
        // Once the grids match, every button on both grids stops responding, so a further click
        // changes nothing.
        Assert.All(player.ButtonList.Concat(model.ButtonList), b => Assert.False(b.GetComponent<Button>().interactable));
        var before = Lit(player);
        B1Scene.Click(player.ButtonList[0]);
        Assert.Equal(before, Lit(player));

        playerClicks = 0;
        // After 0.5 s the bar is part-filled and no new round has started. By 1.02 s the bar holds
        // one third, three more model clicks have arrived, and the player grid has been cleared
        // without any Button click firing.
        Engine.Run(0.5f, 0.01f);
        Assert.InRange(slider.value, 0.05f, 0.33f);
        Assert.Equal(3, modelClicks.Count);
        Engine.Run(0.52f, 0.01f);
        Assert.Equal(1 / 3f, slider.value);
        Assert.Equal(6, modelClicks.Count);
        Assert.Empty(Lit(player));
        Assert.All(player.ButtonList, b => Assert.Equal(B1Scene.Unlit, b.GetComponent<Image>().color));
        Assert.Equal(0, playerClicks);
        Assert.All(player.ButtonList.Concat(model.ButtonList), b => Assert.True(b.GetComponent<Button>().interactable));
    }

    [Fact]
    public void TheGameIsFinishedOnceTheBarIsFull()
    {
        // Three won rounds fill the bar, and the finishing message is expected only in the 0.2 s
        // after the third one.
        for (int round = 0; round < 3; round++)
        {
            Assert.DoesNotContain("Congratulations", TestLog.Logged(() =>
            {
                CopyModel();
                Engine.Run(0.9f, 0.01f);
            }));
            string log = TestLog.Logged(() => Engine.Run(0.2f, 0.01f));
            Assert.Equal(round == 2, log.Contains("Congratulations, you have finished the game!"));
        }
    }
}
