/*
 * Checks the board that opens and closes a Y1 game, and the clock that ends it, by sending mouse
 * messages and advancing simulated time in 0.01 second steps. Each test rebuilds the scene with
 * seed 5 but doesn't start the game, so the board click or Y1Scene.StartGame decides when play
 * begins. Waits are written as sums of the phases they span, so each assertion lands just after
 * the phase it checks.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class Y1Tests
{
    private readonly GameObject board;
    private readonly CustomerController customer;
    private readonly Y1Clock clock;

    public Y1Tests()
    {
        Engine.Reset();
        Random.InitState(5);
        Y1Scene.Build();
        board = GameObject.Find("Board");
        customer = GameObject.Find("Customer").GetComponent<CustomerController>();
        clock = GameObject.Find("Clock").GetComponent<Y1Clock>();
    }

    private static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void ClickingTheBoardStartsAGame()
    {
        board.SendMessage("OnMouseUpAsButton");
        // After 0.31 seconds the board has turned 90 degrees and its word shows BoardOpen. After
        // the next 2.14 seconds it faces front again at y 2, but the customer has not started.
        Engine.Run(0.31f, 0.01f);
        Assert.Equal(90, board.transform.eulerAngles.y, 1);
        Assert.Equal("BoardOpen", Find<SpriteRenderer>("Word").sprite.name);
        Engine.Run(0.3f + 0.8f + 1f + 0.04f, 0.01f);
        Assert.Equal(0, board.transform.eulerAngles.y, 1);
        Assert.Equal(2, board.transform.position.y, 3);
        Assert.False(customer.Start);
        // Another 1.04 seconds starts the customer at x -5, raises the order panel, picks a food
        // index, and starts generation, a 30 second countdown and the music. A second later the
        // panel and notice are fully shown, and one clone exists: the first bun, named 0.
        Engine.Run(0.5f + 0.5f + 0.04f, 0.01f);
        Assert.True(customer.Start);
        Assert.Equal(new Vector3(-5, 0, 0), customer.transform.position);
        Assert.Equal(new Vector2(0, 100), Find<RectTransform>("OrderPanel").anchoredPosition);
        Assert.InRange(Find<GenerateFoods>("FoodGenerator").index, 0, 3);
        Assert.True(Find<GenerateFoods>("FoodGenerator").InGame);
        Assert.True(clock.isCountDown);
        Assert.Equal(30, clock.timeCounter, 1);
        Assert.True(Find<AudioSource>("Music").isPlaying);
        Engine.Run(1, 0.01f);
        Assert.Equal(1, Find<CanvasGroup>("OrderPanel").alpha);
        Assert.Equal(1, Find<CanvasGroup>("Notice").alpha);
        Assert.Equal("0", GameObject.Find("GenerateParent").transform.GetChild(0).name);
        Assert.Equal(1, Engine.Objects.Count(o => o.name.EndsWith("(Clone)") && o.tag.StartsWith("Y1_")));
    }

    [Fact]
    public void TheClockCountsDownThenTheGameEndsAndTheSceneReloads()
    {
        Y1Scene.StartGame();
        var text = Find<TextMeshProUGUI>("Clock");
        // 75.25 seconds shows as minutes, seconds and hundredths: 01:15:25.
        clock.timeCounter = 75.25f;
        Engine.Step(0);
        Assert.Equal("01:15:25", text.text);
        // At 10.01 the text is not yet red; a 0.02 step takes the time to 9.99 and turns it red.
        clock.timeCounter = 10.01f;
        Engine.Step(0);
        Assert.NotEqual(Color.red, text.color);
        Engine.Step(0.02f);
        Assert.Equal(Color.red, text.color);

        var (foods, music, buns, root) = (Find<GenerateFoods>("FoodGenerator"), Find<AudioSource>("Music"), GameObject.Find("GenerateParent").transform, GameObject.Find("Y1Scene"));
        var bun = buns.GetChild(0).gameObject;
        var (panel, word) = (Find<CanvasGroup>("OrderPanel"), Find<SpriteRenderer>("Word"));
        // From 0.01 seconds the game ends. Within 2.1 seconds the board rises to y 8, the customer
        // leaves to x -12 and the panel drops and fades. Another 1.1 seconds shows BoardClosed
        // while the scene root still exists.
        clock.timeCounter = 0.01f;
        Engine.Run(2.1f, 0.01f);
        Assert.Equal(8, board.transform.position.y, 3);
        Assert.Equal(new Vector3(-12, 0, 0), customer.transform.position);
        Assert.Equal(0, panel.alpha);
        Assert.Equal(new Vector2(0, -300), panel.GetComponent<RectTransform>().anchoredPosition);
        Assert.False(customer.End);
        Engine.Run(0.8f + 0.3f, 0.01f);
        Assert.Equal("BoardClosed", word.sprite.name);
        Assert.True(root);
        // 0.31 seconds on, the game has ended and the old root and its bun are destroyed. A new
        // Y1Scene object holds a customer that has not started, so the scene was loaded again.
        Engine.Run(0.31f, 0.01f);
        Assert.True(customer.End);
        Assert.False(foods.InGame);
        Assert.False(clock.isCountDown);
        Assert.False(music.isPlaying);
        Assert.False(bun);
        Assert.False(root);
        Assert.NotNull(GameObject.Find("Y1Scene"));
        Assert.False(Find<CustomerController>("Customer").Start);
    }

    [Fact]
    public void HoveringTheBoardScalesItsWord()
    {
        var word = GameObject.Find("Word").transform;
        // Hovering scales the word to 1.02 within 0.1 seconds, and leaving restores scale 1.
        board.SendMessage("OnMouseEnter");
        Engine.Run(0.1f, 0.01f);
        Assert.Equal(1.02f, word.localScale.x);
        board.SendMessage("OnMouseExit");
        Engine.Run(0.1f, 0.01f);
        Assert.Equal(Vector3.one, word.localScale);
    }
}
