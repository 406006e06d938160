/*
 * Tests a game of falling circles. It covers clones spawned from inactive templates, the
 * eight-in-ten chance of the right kind, scoring by kind on a click with removal at the end of the
 * frame, and removal once a circle reaches y = -10. Each test resets the static engine world and
 * rebuilds the scene, so no state carries over between tests.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The stand-in's world is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CirclesTests
{
    public CirclesTests()
    {
        Engine.Reset();
        CirclesScene.Build();
    }

    private static int Count(string name) => Program.Named(name).Count;

    [Fact]
    public void CirclesSpawnEveryFulltimeFromInactiveTemplates()
    {
        // In 1.25 s three active clones are expected, each on one of the four x lanes, while the
        // template itself stays inactive.
        Engine.Run(1.25f);
        var clones = Engine.Objects.Where(o => o.name.EndsWith("(Clone)")).ToList();
        Assert.Equal(3, clones.Count);
        Assert.All(clones, c => Assert.True(c.activeSelf));
        Assert.All(clones, c => Assert.Contains(c.transform.position.x, new[] { -3f, -1f, 1f, 3f }));
        Assert.False(Program.Named("RightCircle").Single().activeSelf);
    }

    [Fact]
    public void TheRightKindIsDrawnEightTimesInTen()
    {
        Random.InitState(3);
        // 200 steps of 0.5 s must give exactly 200 circles. The range 145 to 175 brackets 160,
        // eight in ten, for seed 3.
        Engine.Run(200 * 0.5f, 0.5f);
        int right = Count("RightCircle(Clone)"), wrong = Count("FalseCircle(Clone)");
        Assert.Equal(200, right + wrong);
        Assert.InRange(right, 145, 175);
    }

    [Fact]
    public void ClickingScoresByKindAndRemovesTheCircleAtFrameEnd()
    {
        var text = GameObject.Find("ScoreText").GetComponent<TextMeshProUGUI>();
        var wrong = Program.Named("FalseCircle").Single();
        var right = Program.Named("RightCircle").Single();
        var first = Object.Instantiate(wrong, Vector3.zero, Quaternion.identity);
        var second = Object.Instantiate(right, Vector3.zero, Quaternion.identity);
        first.SetActive(true);
        second.SetActive(true);
        Engine.Step(0.01f);
        first.SendMessage("OnMouseDown");
        // The clicked circle still exists until the next step ends the frame, and the wrong kind
        // takes the score to -1.
        Assert.True(first);
        Engine.Step(0.01f);
        Assert.False(first);
        Assert.Equal("Score: -1", text.text);
        // Two clicks on a right circle within one frame take the score from -1 to 1.
        second.SendMessage("OnMouseDown");
        second.SendMessage("OnMouseDown");
        Engine.Step(0.01f);
        Assert.Equal("Score: 1", text.text);
    }

    [Fact]
    public void AFallingObjectIsRemovedAtMinusTen()
    {
        Engine.Step(0.01f);
        var circle = Program.Named("RightCircle(Clone)").Concat(Program.Named("FalseCircle(Clone)")).Single();
        circle.transform.position = new Vector3(0, -9.99f, 0);
        // At y = -9.99 the circle survives a step, but at exactly -10 it is removed, so the limit
        // is inclusive.
        Engine.Step(0.01f);
        Assert.True(circle);
        circle.transform.position = new Vector3(0, -10f, 0);
        Engine.Step(0.01f);
        Assert.False(circle);
    }
}
