/*
 * Tests a rock-jumping game. It covers player movement and jump counts refilled on rocks, the
 * layout of the starting rocks, a stream of rocks that speeds up over time, waiting for room at
 * the top, removal of low rocks with their data entries, gray rocks crumbling, the gray share by
 * score band, and score and time scale. The constructor seeds Random with 11 so the layout
 * repeats, builds the scene, finds the objects tests use and steps once so the start-up code has
 * run.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using Random = UnityEngine.Random;

public class RocksTests
{
    private readonly GameObject player, generator;
    private readonly JumpTime jumps;
    private readonly Score score;

    public RocksTests()
    {
        Engine.Reset();
        Random.InitState(11);
        RocksScene.Build();
        player = GameObject.Find("Player");
        generator = GameObject.Find("RockGenerator");
        jumps = GameObject.Find("JumpText").GetComponent<JumpTime>();
        score = GameObject.Find("ScoreText").GetComponent<Score>();
        Engine.Step(0.01f);
    }

    private static void Tap()
    {
        // Press and release happen in the same frame, with no engine step between them.
        InputSystem.Press(RocksScene.Jump);
        InputSystem.Release(RocksScene.Jump);
    }

    [Fact]
    public void ThePlayerMovesJumpsAndRefillsJumpsOnRocks()
    {
        InputSystem.Set(RocksScene.Move, new Vector2(-1, 0));
        Engine.Run(0.5f, 0.01f);
        // Moving left for 0.5 s is expected to leave the player at x = -2.
        Assert.Equal(-2, player.transform.position.x, 3);
        var body = player.GetComponent<Rigidbody2D>();
        Tap();
        // A tap before any rock has been touched leaves the velocity at zero.
        Assert.Equal(Vector2.zero, body.velocity);
        player.SendMessage("OnTriggerEnter2D", RocksScene.Rocks()[0].GetComponent<Collider2D>());
        Tap();
        Engine.Step(0.01f);
        // Touching a rock refills the jumps. One tap then gives y velocity 6 and shows "Jump 1/2".
        Assert.Equal(6, body.velocity.y);
        Assert.Equal("Jump 1/2", jumps.GetComponent<TextMeshProUGUI>().text);
        Tap();
        Tap();
        // The last jump takes y velocity to 12 and jumpTimes to 0, and the extra tap does not push
        // it below 0. Touching GameMode gives no refill.
        Assert.Equal(12, body.velocity.y);
        Assert.Equal(0, jumps.jumpTimes);
        player.SendMessage("OnTriggerEnter2D", GameObject.Find("GameMode").GetComponent<Collider2D>());
        Assert.Equal(0, jumps.jumpTimes);
    }

    [Fact]
    public void StartingRocksAreSpreadFromMinusFour()
    {
        var rocks = RocksScene.Rocks();
        Assert.Equal(4, rocks.Count);
        // Undoing one step of fall, 0.01 s times the rock's speed, puts the first rock at (0, -4).
        Assert.Equal(new Vector3(0, -4, 0), rocks[0].transform.position + Vector3.up * 0.01f * rocks[0].VerticalSpeed);
        // Neighbouring rocks must be at least about 1.58 apart, which is sqrt(1.5² + 0.5²), and no
        // higher than y 3.
        float gap = Mathf.Sqrt(1.5f * 1.5f + 0.5f * 0.5f);
        for (int i = 1; i < rocks.Count; i++)
        {
            Assert.True((rocks[i].transform.position - rocks[i - 1].transform.position).magnitude >= gap);
            Assert.InRange(rocks[i].transform.position.y, -2.6f, 3);
        }
        Assert.Equal(Enumerable.Range(0, 4), generator.GetComponent<RockData>().RockDatas.Keys);
    }

    [Fact]
    public void TheStreamSpawnsRocksAtTheTopThatKeepTheirSpeed()
    {
        var gravity = generator.GetComponent<GravityControl>();
        RocksScene.Click("StartButton");
        float last = Time.time;
        for (int frame = 0; frame < 500; frame++)
        {
            int before = generator.transform.childCount;
            Engine.Step(0.01f);
            if (generator.transform.childCount <= before) continue;
            var rock = generator.transform.GetChild(generator.transform.childCount - 1).GetComponent<Rock>();
            // Each new child appears at y 5.5 with the generator's current speed, 0.29 to 1.02 s
            // after the one before.
            Assert.Equal(5.5f, rock.transform.position.y, 3);
            Assert.Equal(gravity.VerticalSpeed, rock.VerticalSpeed);
            Assert.InRange(Time.time - last, 0.29f, 1.02f);
            last = Time.time;
        }
        // After 5 s the speed has risen three times by 0.2, to 1.6. Rock4, the first streamed
        // rock, still falls at its own speed.
        Assert.Equal(1 + 0.2f * 3, gravity.VerticalSpeed, 3);
        var first = RocksScene.Rocks().First(r => r.name == "Rock4");
        float y = first.transform.position.y;
        Engine.Step(0.01f);
        Assert.Equal(y - 0.01f * first.VerticalSpeed, first.transform.position.y, 4);
    }

    [Fact]
    public void WithNoRoomAtTheTopTheStreamWaitsForIt()
    {
        var data = generator.GetComponent<RockData>();
        generator.GetComponent<GenerateRock>().Set("_RangeX", 1f);
        // With RangeX 1, a data entry at (0, 5.5) leaves no room at the top. The run must still
        // end in time with no rock above y 4, and removing the entry lets a rock spawn.
        data.RockDatas.Add(100, new Vector2(0, 5.5f));
        RocksScene.Click("StartButton");
        Assert.True(TestLog.EndsInTime(() => Engine.Run(1.1f, 0.01f)));
        Assert.DoesNotContain(RocksScene.Rocks(), r => r.transform.position.y > 4);
        data.RockDatas.Remove(100);
        Engine.Run(1.1f, 0.01f);
        Assert.Contains(RocksScene.Rocks(), r => r.transform.position.y > 4);
    }

    [Fact]
    public void GrayRocksCrumbleAfterATouchAndLowRocksAreRemovedWithTheirEntry()
    {
        var data = generator.GetComponent<RockData>();
        Engine.Step(0.01f);
        // Each RockDatas entry follows its rock's position to within 0.011.
        Assert.InRange(((Vector2)generator.transform.GetChild(2).position - data.RockDatas[2]).magnitude, 0, 0.011f);
        var rock = RocksScene.Rocks()[1];
        // A rock at y -5.49 survives a 0.01 s step but is gone after a 0.05 s step, along with its
        // data entry.
        rock.transform.position = new Vector3(0, -5.49f, 0);
        Engine.Step(0.01f);
        Assert.True(rock);
        Engine.Step(0.05f);
        Assert.False(rock);
        Assert.False(data.RockDatas.ContainsKey(1));
        Engine.Run(0.5f, 0.01f);
        var third = RocksScene.Rocks().Single(r => r.name == "Rock3");
        Assert.InRange(((Vector2)third.transform.position - data.RockDatas[3]).magnitude, 0, 0.011f);

        var gray = UnityEngine.Object.Instantiate(Program.Named("GrayRock").Single(), generator.transform);
        gray.name = "Rock9";
        gray.GetComponent<Rock_Gray>().rockData = data;
        gray.SetActive(true);
        // An untouched gray rock lasts 1 s. After a trigger it still exists at 0.45 s but is gone
        // by 0.55 s.
        Engine.Run(1, 0.01f);
        Assert.True(gray);
        gray.SendMessage("OnTriggerEnter2D", generator.GetComponent<Collider2D>());
        Engine.Run(0.45f, 0.01f);
        Assert.True(gray);
        Engine.Run(0.1f, 0.01f);
        Assert.False(gray);
    }

    [Fact]
    public void TheGrayKindComesWithTheScoreBands()
    {
        var type = generator.GetComponent<RockType>();
        var kinds = RocksScene.Rocks().Take(2).Select(r => r.gameObject).ToList();
        kinds[1] = Program.Named("GrayRock").Single();
        // Each pair is a score and its expected gray share over 2000 draws, within ±0.04. For
        // example, 10 gives 0, 20 gives 0.2 and 41 gives 0.5.
        foreach (var (points, share) in new[] { (10, 0f), (20, 0.2f), (30, 0.3f), (40, 0.4f), (41, 0.5f) })
        {
            score.score = points;
            int gray = Enumerable.Range(0, 2000).Count(_ => type.ChooseType(kinds) == kinds[1]);
            Assert.InRange(gray / 2000f, share - 0.04f, share + 0.04f);
        }
    }

    [Fact]
    public void TheScoreGrowsUntilFiftyThenTimeFreezes()
    {
        var text = score.GetComponent<TextMeshProUGUI>();
        Assert.Equal("Score  1", text.text);
        Engine.Run(1, 0.1f);
        // The score starts at 1 and reads 6 after ten steps of 0.1 s. Pausing freezes it, and
        // resuming sets the time scale back to 1.
        Assert.Equal("Score  6", text.text);
        RocksScene.Click("PauseButton");
        Engine.Run(1, 0.1f);
        Assert.Equal(6, score.score);
        RocksScene.Click("ResumeButton");
        Assert.Equal(1, Time.timeScale);

        score.score = 49;
        string log = TestLog.Logged(() => Engine.Run(0.2f, 0.1f));
        // From 49 the score reaches 50 within 0.2 s, logs "You Win!" and freezes time.
        Assert.Equal(50, score.score);
        Assert.Contains("You Win!", log);
        Assert.Equal(0, Time.timeScale);

        RocksScene.Click("ResumeButton");
        score.score = 0;
        // A GameMode trigger from the generator's collider leaves time running, while one from the
        // player's collider freezes it.
        GameObject.Find("GameMode").SendMessage("OnTriggerEnter2D", generator.GetComponent<Collider2D>());
        Assert.Equal(1, Time.timeScale);
        GameObject.Find("GameMode").SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        Assert.Equal(0, Time.timeScale);
    }
}
