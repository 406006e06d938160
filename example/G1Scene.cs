/*
 * Builds and plays the laser-and-mirrors puzzle. Build lays out the grid of button cells; each
 * cell's click calls its own G1Button.CloneMirror, and every cell shares the one laser G1Line and
 * the G1CloneMorror. The start, end, rocks and mirrors each get a G1SetTargetPosition bound to the
 * grid. Play lets the scene run, reads the start and end cells and the beam's initial direction,
 * and works out at most two mirror cells that bend the beam toward the end. It clicks them and
 * prints the traced path after every click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The laser-and-mirrors scene: 9 columns of 10 cells, cell (x, y) at world (x, y); the laser's start
/// and end points, the rocks' and the mirrors' parents with their inactive templates.
/// </summary>
public static class G1Scene
{
    /// <summary>
    /// These serve both as the objects' layers and as bits of the laser's mask: 1 &lt;&lt; 8 | 1
    /// &lt;&lt; 9 | 1 &lt;&lt; 10 is 1792, so mirrors, rocks and the destination are all in the
    /// mask given to G1Line.
    /// </summary>
    public const int MirrorLayer = 8, RockLayer = 9, EndLayer = 10;

    public static GameObject Build()
    {
        GameObject root = Program.Make("G1Scene");
        var data = Program.Make("Grid", root.transform).Add<G1ButtonData>();
        var cells = new List<G1Button>();
        for (int x = 1; x <= 9; x++)
        {
            // Cells are named Cell{x}_{y} from these loop values, which is the name Click rebuilds
            // from a cell's coordinates.
            var column = Program.Make("Column" + x, data.transform, x, 0);
            data.Columns.Add(column);
            for (int y = 1; y <= 10; y++)
            {
                var cell = Program.Make($"Cell{x}_{y}", column.transform, 0, y);
                cell.AddComponent<RectTransform>().sizeDelta = new Vector2(1, 1);
                var button = cell.Add<Button>();
                cells.Add(cell.Add<G1Button>());
                // cells.Last() is the G1Button just added, so each button calls CloneMirror on its
                // own cell's component.
                button.onClick.AddListener(cells.Last().CloneMirror);
            }
        }
        var start = Program.Make("StartingPoint", root.transform, tag: "G1_StartingPoint");
        start.Add<G1SetTargetPosition>(("buttonData", data));
        var laser = Program.Make("Laser", start.transform);
        laser.Add<LineRenderer>();
        laser.Add<EdgeCollider2D>();
        var line = laser.Add<G1Line>(("Distance", 20f), ("_layer", (LayerMask)(1 << MirrorLayer | 1 << RockLayer | 1 << EndLayer)),
            ("_lineColliders", laser.Add<G1LineCollider>()));
        var end = Program.Make("Destination", root.transform, tag: "G1_Destination", layer: EndLayer);
        end.Add<G1SetTargetPosition>(("buttonData", data));
        // The collider gives the destination a body on EndLayer, which is one of the layers in the
        // laser's mask.
        end.Add<BoxCollider2D>();

        var templates = Program.Make("Templates", root.transform);
        // Because the Templates parent is inactive, the rock and mirror templates under it stay
        // out of play, while G1CloneRock and G1CloneMorror are handed them to copy.
        templates.SetActive(false);
        var rock = Program.Make("Rock", templates.transform, layer: RockLayer);
        rock.Add<BoxCollider2D>().size = new Vector2(0.96f, 0.96f);
        var mirror = Program.Make("Mirror", templates.transform, tag: "G1_Mirror", layer: MirrorLayer);
        // The 45° turn is the "/" orientation from which Play counts its clicks.
        mirror.transform.localRotation = Quaternion.Euler(0, 0, 45);
        mirror.Add<G1Mirror>();
        mirror.Add<BoxCollider2D>().size = new Vector2(1.3f, 0.1f);

        var rocks = Program.Make("Rocks", root.transform);
        rocks.Add<G1SetTargetPosition>(("buttonData", data));
        var cloneRock = rocks.Add<G1CloneRock>(("Rock", rock), ("cloneNum", 5));
        Program.Make("PointsControl", root.transform).Add<G1PointsControl>(("CloneRock", cloneRock),
            ("TargetsPositions", new List<G1SetTargetPosition> { start.GetComponent<G1SetTargetPosition>(), end.GetComponent<G1SetTargetPosition>() }));
        var mirrors = Program.Make("Mirrors", root.transform);
        mirrors.Add<G1SetTargetPosition>(("buttonData", data));
        var cloneMirror = mirrors.Add<G1CloneMorror>(("Mirror", mirror));
        // Set only after the mirror cloner exists. Every cell gets its own one-item list holding
        // the single laser.
        foreach (var cell in cells) cell.Set("Lines", new List<G1Line> { line }).Set("cloneMorror", cloneMirror);
        root.SetActive(true);
        return root;
    }

    /// <summary>
    /// Rounds to the nearest whole cell: 3.49 gives 3, 3.5 gives 4 and -0.5 gives 0.
    /// </summary>
    public static Vector2 Cell(Vector3 position) => new Vector2(Mathf.FloorToInt(position.x + 0.5f), Mathf.FloorToInt(position.y + 0.5f));

    /// <summary>
    /// Cell coordinates are whole numbers, so a float such as 3 formats as "3" and the name matches
    /// the one Build gave the cell.
    /// </summary>
    public static void Click(Vector2 cell) =>
        GameObject.Find($"Cell{cell.x}_{cell.y}").GetComponent<Button>().OnPointerClick(new PointerEventData());

    /// <summary>The laser's path in world cells, and what its last point stands on.</summary>
    public static string Path()
    {
        var laser = GameObject.Find("Laser");
        var line = laser.GetComponent<LineRenderer>();
        // The line's positions are treated as the laser's local space and turned into world points
        // with its transform.
        var points = Enumerable.Range(0, line.positionCount).Select(i => laser.transform.TransformPoint(line.GetPosition(i))).ToList();
        Vector2 last = points.Last();
        // The end is checked before the rocks. A last point within 0.6 of the destination, or else
        // of any rock clone, counts as ending there.
        string ending = (last - (Vector2)GameObject.Find("Destination").transform.position).magnitude < 0.6f ? "at the end"
            : Program.Named("Rock(Clone)").Any(r => (last - (Vector2)r.transform.position).magnitude < 0.6f) ? "at a rock" : "where nothing was hit";
        return string.Join(" -> ", points.Select(p => $"({p.x:0.##}, {p.y:0.##})")) + "; it ends " + ending;
    }

    public static void Play()
    {
        // 0.2 s of frames lets the scene's scripts run before the positions and the direction are
        // read.
        Engine.Run(0.2f);
        Vector2 start = Cell(GameObject.Find("StartingPoint").transform.position), end = Cell(GameObject.Find("Destination").transform.position);
        Vector2 d = GameObject.Find("Laser").GetComponent<G1Line>().InitDirection;
        Console.WriteLine($"start {start}, end {end}, rocks {string.Join(" ", Program.Named("Rock(Clone)").Select(r => Cell(r.transform.position)))}, direction {d}");
        Console.WriteLine("laser: " + Path());

        // Aim: a mirror where the beam's line meets the end's line, and, when that is behind the
        // beam, one more just ahead of the start to turn it there first.
        var mirrors = new List<(Vector2 cell, Vector2 from, Vector2 to)>();
        Vector2 corner = d.x != 0 ? new Vector2(end.x, start.y) : new Vector2(start.x, end.y);
        if (corner != end)
        {
            Vector2 ahead = corner - start;
            // The corner counts as behind the beam, or at its start, when its dot product with d
            // is not positive. Example: start (5, 5), d (-1, 0), end (8, 2) gives corner (8, 5),
            // ahead (3, 0) and dot -3. A mirror then goes at (4, 5) turning to (0, -1), the new
            // corner is (4, 2), and the last mirror there turns toward (1, 0).
            if (Vector2.zero == ahead || ahead.x * d.x + ahead.y * d.y <= 0)
            {
                Vector2 turn = d.x != 0 ? new Vector2(0, Math.Sign(end.y - start.y)) : new Vector2(Math.Sign(end.x - start.x), 0);
                mirrors.Add((start + d, d, turn));
                corner = d.x != 0 ? new Vector2(start.x + d.x, end.y) : new Vector2(end.x, start.y + d.y);
                d = turn;
            }
            Vector2 last = (end - corner).normalized;
            if (corner != end) mirrors.Add((corner, d, last));
        }
        foreach (var (cell, from, to) in mirrors)
        {
            // A mirror as the template turns it ("/") swaps x and y; turned once more ("\") it
            // swaps and negates them.
            int clicks = to == new Vector2(from.y, from.x) ? 1 : 2;
            // In that example the first mirror turns (-1, 0) into (0, -1), which is the swap, so
            // it takes 1 click. The second turns (0, -1) into (1, 0) rather than (-1, 0), so it
            // takes 2.
            for (int i = 0; i < clicks; i++)
            {
                Console.WriteLine($"click {cell}");
                Click(cell);
                Engine.Run(0.2f);
                Console.WriteLine("laser: " + Path());
            }
        }
        // With no mirror, the extra clicks go to the cell just ahead of the start along d.
        Vector2 lastCell = mirrors.Count > 0 ? mirrors.Last().cell : start + d;
        for (int i = 0; i < 3; i++)
        {
            Console.WriteLine($"click {lastCell}");
            Click(lastCell);
            Engine.Run(0.2f);
            Console.WriteLine("laser: " + Path());
        }
    }
}
