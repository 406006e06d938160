/*
 * Builds and plays the rock-jumping game. Build wires the player's PlayerControllor to a JumpTime
 * counter, the generator's GenerateRock to its GravityControl and two rock templates, and a
 * GameMode trigger below the view to the Score. Three buttons call GenerateRock.StratIEnumerator
 * and TimeControl's FrozenTime and UnfrozenTime. Play drives the player through the host's
 * InputSystem and direct trigger messages, presses the buttons, and steps until the score reaches
 * 50, printing the state after each stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// The rock-jumping scene: the player, the jumps and score texts, the rock generator with its two
/// inactive templates, the game mode's trigger below the view, and the start, pause and resume buttons.
/// </summary>
public static class RocksScene
{
    /// <summary>
    /// These are the control paths fed to the host's InputSystem: Move takes a Vector2 stick value,
    /// and Jump is pressed and released.
    /// </summary>
    public const string Move = "<Gamepad>/leftStick", Jump = "<Keyboard>/space";

    public static GameObject Build()
    {
        GameObject root = Program.Make("RocksScene");
        var jumps = Program.Make("JumpText", root.transform);
        jumps.Add<TextMeshProUGUI>();
        var jumpTime = jumps.Add<JumpTime>(("MaxJumpTimes", 2));
        var scoreText = Program.Make("ScoreText", root.transform);
        scoreText.Add<TextMeshProUGUI>();
        var score = scoreText.Add<Score>(("_addScore", 1), ("Fulltime", 0.2f));
        var player = Program.Make("Player", root.transform, 0, -3, "Player");
        player.Add<Rigidbody2D>();
        player.Add<BoxCollider2D>();
        player.Add<PlayerControllor>(("jumpTime", jumpTime), ("moveSpeed", 4f), ("jumpForce", 6f));
        player.Add<Destory>();
        var bottom = Program.Make("GameMode", root.transform, 0, -7);
        // The trigger is 30 wide and 1 high at y -7, below the player's start at y -3.
        bottom.Add<BoxCollider2D>(("isTrigger", true), ("size", new Vector2(30, 1)));
        bottom.Add<GameMode>(("Score", score));

        var templates = new List<GameObject>();
        foreach (var kind in new[] { "Rock", "GrayRock" })
        {
            // The templates start inactive so only their copies take part. Play later finds the
            // gray copies through GetComponent<Rock>() and an is Rock_Gray test.
            var rock = Program.Make(kind, root.transform, tag: "Rock");
            rock.SetActive(false);
            rock.transform.localScale = new Vector3(1.5f, 0.5f, 1);
            rock.Add<BoxCollider2D>(("isTrigger", true));
            if (kind == "Rock") rock.Add<Rock>();
            else rock.Add<Rock_Gray>(("FullTime", 0.5f));
            templates.Add(rock);
        }
        var generator = Program.Make("RockGenerator", root.transform);
        generator.Add<RockData>();
        generator.Add<RockType>(("Score", score));
        var gravity = generator.Add<GravityControl>(("VerticalSpeed", 1f), ("_addSpeed", 0.2f), ("FullTime", 2f));
        var generate = generator.Add<GenerateRock>(("gravityControl", gravity), ("Rocks", templates), ("_numOfRocks", 4),
            ("RocksInitMultipier", 1f), ("RocksAddmultiplier", 1f), ("_RangeX", 4f), ("_RangeY", 3f));
        var time = Program.Make("TimeControl", root.transform).Add<TimeControl>();
        Program.Make("StartButton", root.transform).Add<Button>().onClick.AddListener(generate.StratIEnumerator);
        Program.Make("PauseButton", root.transform).Add<Button>().onClick.AddListener(time.FrozenTime);
        Program.Make("ResumeButton", root.transform).Add<Button>().onClick.AddListener(time.UnfrozenTime);
        root.SetActive(true);
        return root;
    }

    public static void Click(string button) => GameObject.Find(button).GetComponent<Button>().OnPointerClick(new PointerEventData());

    /// <summary>The generator's children: the rocks, in spawn order.</summary>
    public static List<Rock> Rocks()
    {
        var generator = GameObject.Find("RockGenerator").transform;
        // GetComponent<Rock> also returns the gray rocks, which Play tells apart with is
        // Rock_Gray.
        return Enumerable.Range(0, generator.childCount).Select(i => generator.GetChild(i).GetComponent<Rock>()).ToList();
    }

    public static void Play()
    {
        var player = GameObject.Find("Player");
        var body = player.GetComponent<Rigidbody2D>();
        TextMeshProUGUI jumps = GameObject.Find("JumpText").GetComponent<TextMeshProUGUI>(), score = GameObject.Find("ScoreText").GetComponent<TextMeshProUGUI>();
        var scoreScript = score.GetComponent<Score>();
        // player is tested with Unity's destroyed-object check, so the line still prints once the
        // player object is gone.
        void Show(string what) => Console.WriteLine($"{what}: {jumps.text}, {score.text}, player at {(player ? player.transform.position.ToString() : "(removed)")} " +
            $"moving {body.velocity}, {Rocks().Count} rocks falling at {string.Join(" ", Rocks().Select(r => r.VerticalSpeed.ToString("0.0")))}, time scale {Time.timeScale}");

        Engine.Step(1 / 60f);
        Show("start");
        InputSystem.Set(Move, new Vector2(1, 0));
        Engine.Run(1);
        InputSystem.Set(Move, Vector2.zero);
        Show("after holding right for 1 s");
        InputSystem.Press(Jump);
        InputSystem.Release(Jump);
        Engine.Step(1 / 60f);
        Show("jump with no jumps left");
        // Calls the player's trigger handler directly with the first rock's collider, as a contact
        // would. Rocks()[0] needs a rock already under the generator.
        player.SendMessage("OnTriggerEnter2D", Rocks()[0].GetComponent<Collider2D>());
        Engine.Step(1 / 60f);
        Show("touched a rock");
        InputSystem.Press(Jump);
        InputSystem.Release(Jump);
        Engine.Step(1 / 60f);
        Show("jumped");
        Click("StartButton");
        Engine.Run(3);
        Show("3 s after the start button");
        while (!Rocks().Any(r => r is Rock_Gray)) Engine.Step(1 / 60f);
        // Frames were stepped until a gray rock existed, so this First finds one.
        var gray = Rocks().First(r => r is Rock_Gray);
        Console.WriteLine($"the player touches gray rock {gray.name}");
        gray.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        // 0.6 s is just past the gray rock's FullTime of 0.5 set in Build.
        Engine.Run(0.6f);
        Console.WriteLine($"0.6 s later it is {(gray ? "still there" : "gone")}");
        Click("PauseButton");
        // Runs a second after the pause button, and Show prints Time.timeScale so the pause's
        // effect on it is visible.
        Engine.Run(1);
        Show("paused for 1 s");
        Click("ResumeButton");
        Engine.Step(1 / 60f);
        Show("resumed");
        // Puts the player at y -10.5, below the -10 the label names; one frame then lets the
        // scripts react.
        player.transform.position = new Vector3(player.transform.position.x, -10.5f, 0);
        Engine.Step(1 / 60f);
        Show("the player fell below -10");
        // Steps until the score reaches 50, printing every 60 frames, which is once per simulated
        // second.
        for (int frame = 1; scoreScript.score < 50; frame++)
        {
            Engine.Step(1 / 60f);
            if (frame % 60 == 0) Show("1 s on");
        }
        Engine.Step(1 / 60f);
        Show("the end");
    }
}
