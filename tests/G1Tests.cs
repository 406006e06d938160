/*
 * Tests a laser puzzle on a cell grid. It checks the random placement of the start, the end, the
 * direction and five rocks. It checks that clicking a cell places, turns and then removes a
 * mirror. It checks the beam's points in the LineRenderer, which the EdgeCollider2D must copy.
 * Build resets the world and rebuilds the scene. Arrange overrides the random layout with fixed
 * cells, hides spare rocks and recomputes the path. Retrace clicks a cell and runs 0.2 s while
 * capturing the log.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class G1Tests
{
    private GameObject start, end, laser;
    private G1Line line;

    /// <summary>
    /// The single step comes before the objects are looked up, so the placement the tests inspect
    /// has already happened.
    /// </summary>
    private void Build()
    {
        Engine.Reset();
        G1Scene.Build();
        Engine.Step(0.01f);
        start = GameObject.Find("StartingPoint");
        end = GameObject.Find("Destination");
        laser = GameObject.Find("Laser");
        line = laser.GetComponent<G1Line>();
    }

    /// <summary>Start at (2, 5) shooting right, the end at (5, 9), no rocks but the given ones.</summary>
    private void Arrange(params Vector2[] rocks)
    {
        Build();
        start.transform.position = new Vector3(2, 5, 1);
        end.transform.position = new Vector3(5, 9, 1);
        line.InitDirection = new Vector3(1, 0, 0);
        var clones = Program.Named("Rock(Clone)");
        for (int i = 0; i < clones.Count; i++)
        {
            // Spare rock clones are deactivated rather than destroyed, and rocks beyond the number
            // of clones are ignored.
            clones[i].SetActive(i < rocks.Length);
            if (i < rocks.Length) clones[i].transform.position = new Vector3(rocks[i].x, rocks[i].y, 1);
        }
        line.GetPointList();
    }

    private Vector2[] LinePoints()
    {
        var renderer = laser.GetComponent<LineRenderer>();
        // Reads every point as a Vector2, dropping z, so the points can be compared with the
        // collider's 2D points.
        return Enumerable.Range(0, renderer.positionCount).Select(i => (Vector2)renderer.GetPosition(i)).ToArray();
    }

    private static string Retrace(Vector2 cell) => TestLog.Logged(() =>
    {
        G1Scene.Click(cell);
        Engine.Run(0.2f, 0.01f);
    });

    [Fact]
    public void PointsDirectionAndRocksArePlacedOnFreeRandomCells()
    {
        for (int seed = 0; seed < 20; seed++)
        {
            Random.InitState(seed);
            Build();
            Vector2 s = G1Scene.Cell(start.transform.position), e = G1Scene.Cell(end.transform.position);
            Assert.NotEqual(s, e);
            // Both points must lie in cells x 2 to 8 and y 2 to 9.
            Assert.All(new[] { s, e }, p => Assert.True(p.x >= 2 && p.x <= 8 && p.y >= 2 && p.y <= 9));
            Assert.Contains((Vector2)line.InitDirection, new[] { new Vector2(1, 0), new Vector2(-1, 0), new Vector2(0, 1), new Vector2(0, -1) });
            var rocks = Program.Named("Rock(Clone)").Select(r => G1Scene.Cell(r.transform.position)).ToList();
            Assert.Equal(5, rocks.Distinct().Count());
            // A Manhattan distance above 1 keeps each rock off the start and end cells and off the
            // four cells next to them.
            Assert.All(rocks, r => Assert.All(new[] { s, e }, p => Assert.True(Math.Abs(r.x - p.x) + Math.Abs(r.y - p.y) > 1)));
        }
    }

    [Fact]
    public void ClickingACellPlacesTurnsAndRemovesItsMirrorThenRetraces()
    {
        Arrange(new Vector2(5, 2));
        var mirrors = GameObject.Find("Mirrors").transform;
        G1Scene.Click(new Vector2(5, 5));
        Engine.Run(0.05f, 0.01f);
        // The first click places a mirror at 45 degrees. After 0.05 s the line still has only its
        // start point, and by 0.11 s the retraced path has three points.
        Assert.Equal(new Vector3(5, 5, 1), mirrors.GetChild(0).position);
        Assert.Equal(45, mirrors.GetChild(0).eulerAngles.z, 3);
        Assert.Single(LinePoints());
        Engine.Run(0.06f, 0.01f);
        Assert.Equal(3, LinePoints().Length);

        G1Scene.Click(new Vector2(5, 5));
        Engine.Run(0.2f, 0.01f);
        // A second click turns the mirror to 315 degrees, sending the beam down to y = -2.52. A
        // third click removes the mirror and leaves the single start point.
        Assert.Equal(315, mirrors.GetChild(0).eulerAngles.z, 3);
        Assert.Equal(-2.52f, LinePoints().Last().y, 2);

        G1Scene.Click(new Vector2(5, 5));
        Engine.Run(0.2f, 0.01f);
        Assert.Equal(0, mirrors.childCount);
        Assert.Single(LinePoints());
    }

    [Fact]
    public void TheLaserReflectsOffMirrorsAndEndsAtTheEnd()
    {
        Arrange();
        string log = Retrace(new Vector2(5, 5));
        Assert.Contains("到达终点", log);
        var points = LinePoints();
        // The points are expected relative to the start. The first is (0, 0), the mirror's corner
        // is near x 2.93 on y 0, and the beam turns up to y 3.5 at the end.
        Assert.Equal(Vector2.zero, points[0]);
        Assert.Equal(2.93f, points[1].x, 2);
        Assert.Equal(0, points[1].y, 2);
        Assert.True(new Vector2(points[1].x, 3.5f) == points[2]);
        Assert.Equal(points, laser.GetComponent<EdgeCollider2D>().points);
    }

    [Fact]
    public void TheLaserStopsAtARockOrAfterItsDistance()
    {
        Arrange(new Vector2(5, 7));
        string log = Retrace(new Vector2(5, 5));
        Assert.DoesNotContain("到达终点", log);
        // The rock at (5, 7) cuts the upward beam short at y 1.52, so the end is not reached.
        Assert.Equal(1.52f, LinePoints().Last().y, 2);

        // After the mirror is turned by a second click, the expected line is two points ending at
        // y 0.
        Retrace(new Vector2(5, 5));
        Assert.Equal(0, LinePoints().Last().y, 2);
        Assert.Equal(2, LinePoints().Length);
        Assert.Equal(LinePoints(), laser.GetComponent<EdgeCollider2D>().points);
    }

    [Fact]
    public void ABeamThatComesRoundAgainEndsWhereItClosesTheLoop()
    {
        Arrange();
        // "/" at (4, 5) and (1, 7), "\" at (4, 7) and (1, 5): right, up, left, down and right again.
        foreach (var cell in new[] { new Vector2(4, 5), new Vector2(4, 7), new Vector2(4, 7), new Vector2(1, 7), new Vector2(1, 5) })
            Retrace(cell);
        // The path must finish even though the beam returns to its own route. It closes with six
        // points, the last within 0.01 of the second.
        Assert.True(TestLog.EndsInTime(() => Retrace(new Vector2(1, 5))));
        var points = LinePoints();
        Assert.Equal(6, points.Length);
        Assert.True((points[5] - points[1]).magnitude < 0.01f);
        Assert.Equal(points, laser.GetComponent<EdgeCollider2D>().points);
    }
}
