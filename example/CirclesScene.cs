/*
 * Builds and plays the circle-clicking game. Build makes two inactive circle templates, each with
 * a Controller holding its CircleType and the score script, plus four spawn points and a
 * CloneSquare spawner that gets both lists. Play lets the spawner run for 3 s and clicks spawned
 * circles by sending OnMouseDown. It then prints the score and which clones remain, finding them
 * by the "(Clone)" suffix Unity gives instantiated copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// The click-the-circles scene: a spawner with two circle templates (the right kind first), its
/// spawn points along the top, and the score text.
/// </summary>
public static class CirclesScene
{
    public static GameObject Build()
    {
        GameObject root = Program.Make("CirclesScene");
        var score = Program.Make("ScoreText", root.transform);
        score.Add<TextMeshProUGUI>();
        var scoreScript = score.Add<NewMonoBehaviourScript>();
        var circles = new List<GameObject>();
        foreach (var kind in new[] { CircleType.Right, CircleType.False })
        {
            var circle = Program.Make(kind + "Circle", root.transform);
            // Deactivated so the template itself receives no updates or clicks.
            circle.SetActive(false);
            circle.Add<Controller>(("circleType", kind), ("newMonoBehaviourScript", scoreScript));
            circle.Add<Destory>();
            circles.Add(circle);
        }
        // The points run along y 5 at x -3, -1, 1 and 3; i = 0 gives -3 and i = 3 gives 3.
        var points = Enumerable.Range(0, 4).Select(i => Program.Make("BornPlace" + i, root.transform, -3 + 2 * i, 5)).ToList();
        Program.Make("Spawner", root.transform).Add<CloneSquare>(("Circles", circles), ("BornPlace", points), ("Fulltime", 0.5f));
        root.SetActive(true);
        return root;
    }

    public static void Play()
    {
        var score = GameObject.Find("ScoreText").GetComponent<TextMeshProUGUI>();
        Engine.Run(3);
        Console.WriteLine($"after 3 s: {Program.Named("RightCircle(Clone)").Count} right and {Program.Named("FalseCircle(Clone)").Count} false circles spawned");
        foreach (var name in new[] { "RightCircle(Clone)", "FalseCircle(Clone)", "RightCircle(Clone)" })
        {
            var circle = Program.Named(name).FirstOrDefault();
            // Skipped when no clone of that kind has spawned yet.
            if (circle == null) continue;
            Console.WriteLine($"click {name} at {circle.transform.position}");
            circle.SendMessage("OnMouseDown");
            Engine.Step(1 / 60f);
            // A destroyed UnityEngine.Object compares false, which is how the check on circle
            // reports whether the click removed it.
            Console.WriteLine($"  {score.text}; the circle is {(circle ? "still there" : "gone")}");
        }
        var falling = Program.Named("RightCircle(Clone)").First();
        // Moves the circle down to y -10.5, then runs one frame so its scripts can react to the
        // fall.
        falling.transform.position = new Vector3(falling.transform.position.x, -10.5f, 0);
        Engine.Step(1 / 60f);
        Console.WriteLine($"a circle fell to y -10.5: it is {(falling ? "still there" : "removed")}");
        Console.WriteLine($"in the end: {score.text}, {Engine.Objects.Count(o => o.name.EndsWith("(Clone)"))} circles on screen");
    }
}
