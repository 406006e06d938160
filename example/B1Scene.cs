/*
 * Builds and plays the copy-the-pattern game. Build gives a player grid and a model grid, each a
 * B1ButtonData holding nine B1LightUpButtons, to a slider and a B1GameMode that gets both grids'
 * controllers. Build must run first, because Play finds those objects by name. Play records the
 * position of every click the model's buttons receive. Each round it replays those positions on
 * the player grid, then steps the engine until the slider reaches 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The copy-the-pattern scene: a player grid and a model grid of nine buttons each, the progress
/// slider and the game mode that checks for a win.
/// </summary>
public static class B1Scene
{
    /// <summary>
    /// Lit becomes each B1LightUpButton's selected colour. Unlit is both its unselected colour and
    /// the image's starting colour, so every button starts looking unselected.
    /// </summary>
    public static readonly Color Lit = new Color(1f, 0.8f, 0.2f), Unlit = new Color(0.2f, 0.2f, 0.2f);

    public static GameObject Build()
    {
        // Program.Make with no parent leaves the root inactive, so the components added below
        // become active only at SetActive(true), after each has its serialized fields set.
        GameObject root = Program.Make("B1Scene");
        B1ButtonData player = Grid("PlayerGrid", root.transform), model = Grid("ModelGrid", root.transform);
        player.gameObject.Add<B1ResetPlayer>();
        var modelClick = model.gameObject.Add<B1ModelClick>(("buttonData", model), ("OperationTimes", 3));
        var slider = Program.Make("Slider", root.transform);
        slider.Add<Slider>();
        var rate = slider.Add<B1SliderRate>(("rate", 3));
        // The two B1InteractControllr components looked up here exist because Grid adds one to
        // each grid, so both grids must be built before this line.
        Program.Make("GameMode", root.transform).Add<B1GameMode>(
            ("Player", player), ("ResetPlayer", player.GetComponent<B1ResetPlayer>()), ("playerInteract", player.GetComponent<B1InteractControllr>()),
            ("ModelClick", modelClick), ("modelInteract", model.GetComponent<B1InteractControllr>()), ("sliderRate", rate), ("WaitDuration", 1f));
        root.SetActive(true);
        return root;
    }

    private static B1ButtonData Grid(string name, Transform parent)
    {
        var grid = Program.Make(name, parent);
        var data = grid.Add<B1ButtonData>();
        grid.Add<B1InteractControllr>();
        for (int i = 0; i < 9; i++)
        {
            // Cells fill row by row at column i % 3 and row -(i / 3), so rows go downward; i = 5
            // sits at (2, -1). ButtonList keeps this order, which Show and Play's click on index
            // 4, the centre, rely on.
            var button = Program.Make(name + "Button" + i, grid.transform, i % 3, -(i / 3));
            button.Add<Button>();
            button.Add<Image>().color = Unlit;
            data.ButtonList.Add(button.Add<B1LightUpButton>(("buttonData", data), ("selectedColor", Lit), ("unselectedColor", Unlit)));
        }
        return data;
    }

    /// <summary>The grid's lit cells, a row a line.</summary>
    public static string Show(B1ButtonData grid) =>
        string.Join(" ", Enumerable.Range(0, 3).Select(row => string.Concat(grid.ButtonList.Skip(3 * row).Take(3).Select(b => b.isSelected ? '#' : '.'))));

    public static void Click(B1LightUpButton button) => button.GetComponent<Button>().OnPointerClick(new PointerEventData());

    public static void Play()
    {
        B1ButtonData player = GameObject.Find("PlayerGrid").GetComponent<B1ButtonData>(), model = GameObject.Find("ModelGrid").GetComponent<B1ButtonData>();
        var slider = GameObject.Find("Slider").GetComponent<Slider>();
        var modelClicks = new List<Vector2>();
        // C# gives each foreach iteration its own button variable, so each listener records the
        // position of the button it was added to.
        foreach (var button in model.ButtonList) button.GetComponent<Button>().onClick.AddListener(() => modelClicks.Add(button.position));
        // One frame runs before the first round is printed, so every component in the scene has
        // run once.
        Engine.Step(1 / 60f);
        for (int round = 1; slider.value < 1; round++)
        {
            // The model is never cleared: each new target is clicked on top of the last, so the
            // player replays every click the model has had.
            Console.WriteLine($"round {round}: model {Show(model)}, player {Show(player)}; the model has been clicked at {string.Join(" ", modelClicks)}");
            // ToList takes a snapshot, so a model click that lands while the player is clicking
            // cannot change the list being enumerated.
            foreach (var position in modelClicks.ToList())
            {
                Click(player.ButtonData[position]);
                Console.WriteLine($"  player clicks {position}: {Show(player)}");
            }
            Engine.Step(1 / 60f);
            // The first player button's interactable flag is read as the lock state of the whole
            // grid.
            bool locked = !player.ButtonList[0].GetComponent<Button>().interactable;
            Console.WriteLine($"  {(locked ? "won: both grids locked" : "not won")}");
            Click(player.ButtonList[4]);
            Console.WriteLine($"  a click while locked: player {Show(player)}");
            // 1.1 s is a little longer than the WaitDuration of 1 s given to the game mode in
            // Build.
            Engine.Run(1.1f);
            Console.WriteLine($"  bar at {slider.value:F2}; player {Show(player)}, unlocked again: {player.ButtonList[0].GetComponent<Button>().interactable}");
        }
    }
}
