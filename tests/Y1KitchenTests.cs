/*
 * Drives the kitchen stage of the Y1 scene through the test engine and checks its game rules by
 * observable state. Each test starts from a rebuilt scene with a fixed random seed, a started game
 * and 0.55 seconds of simulated time, so the first bun already sits under GenerateParent.
 * Collisions and triggers are raised with SendMessage on the target object, and taps and presses
 * go through Y1Scene and InputSystem. Time moves only through Engine.Run and Engine.Step, so each
 * assertion is tied to an exact simulated moment. The tests find objects by scene name and look
 * the bun up again whenever a test ships the current one.
 */
using System;
using System.Linq;
using System.Reflection;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using Random = UnityEngine.Random;

public class Y1KitchenTests
{
    private readonly Y1GenerateBottum bunGenerator;
    private readonly Y1PlayerControllor pan;
    private readonly Y1NumberControl numbers;
    private GameObject bun;

    /// <summary>
    /// Engine.Reset must come before Build so no objects from an earlier test remain, and seed 8
    /// fixes the random order drawn by the game.
    /// </summary>
    public Y1KitchenTests()
    {
        Engine.Reset();
        Random.InitState(8);
        Y1Scene.Build();
        Y1Scene.StartGame();
        bunGenerator = Find<Y1GenerateBottum>("BunGenerator");
        pan = Find<Y1PlayerControllor>("Pan");
        numbers = Find<Y1NumberControl>("NumberControl");
        // Running 0.55 seconds in 0.01 steps lets the bun generator place the first bun, which the
        // next line reads as child 0 of GenerateParent.
        Engine.Run(0.55f, 0.01f);
        bun = GameObject.Find("GenerateParent").transform.GetChild(0).gameObject;
    }

    private static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Spawns an active copy of the one scene object named kind at height y; Single throws if that
    /// name is missing or shared.
    /// </summary>
    private static GameObject Food(string kind, float y = 0)
    {
        var food = UnityEngine.Object.Instantiate(Program.Named(kind).Single(), new Vector3(0, y, 0), Quaternion.identity);
        food.SetActive(true);
        return food;
    }

    /// <summary>
    /// Reads the on-screen counters in Y1Scene.Foods order, so each index lines up with the same
    /// index of the order lists, with Meat at index 1.
    /// </summary>
    private static int[] Counters() => Y1Scene.Foods.Select(f => Find<Y1FoodNumber>(f + "Count").foodNumber).ToArray();

    [Fact]
    public void TheOrderIsRandomAndTheBunCountsWhatEntersIt()
    {
        // The counters start equal to the order, and each Meat that enters the bun lowers the Meat
        // counter.
        Assert.Equal(numbers.RandomNumberList, Counters());
        var compare = bun.GetComponent<CompareWithFoodOrder>();
        var foods = Enumerable.Range(0, 4).Select(_ => Food("Meat")).ToList();
        foods.ForEach(f => bun.SendMessage("OnTriggerEnter2D", f.GetComponent<Collider2D>()));
        Engine.Step(0.01f);
        Assert.All(foods, f => Assert.Same(bun.transform, f.transform.parent));
        // Stacked pieces get sortingOrder 0, 1, 2, 3 in the order they entered, so later food
        // draws on top.
        Assert.Equal(new[] { 0, 1, 2, 3 }, foods.Select(f => f.GetComponent<Renderer>().sortingOrder));
        // Four Meat land in slot 1 of the bun's tally, and the Meat counter stops at 0 because an
        // order holds at most three of one food.
        Assert.Equal(new[] { 0, 4, 0, 0 }, compare.ServingFoodNumberList);
        Assert.Equal(0, Counters()[1]);
        // Leaving takes effect only on the next step: the piece keeps its parent until
        // Engine.Step, then loses it, and the tally drops from 4 to 3.
        bun.SendMessage("OnTriggerExit2D", foods[0].GetComponent<Collider2D>());
        Assert.Same(bun.transform, foods[0].transform.parent);
        Engine.Step(0.01f);
        Assert.Null(foods[0].transform.parent);
        Assert.Equal(3, compare.ServingFoodNumberList[1]);
        // The counter shows the order less the tally, never below zero: an order of 3 Meat gives 3
        // - 3 = 0, and an order of 1 gives max(0, -2) = 0.
        Assert.Equal(Math.Max(0, numbers.RandomNumberList[1] - 3), Counters()[1]);
        // With AfterPack set, the bun ignores new food: the piece that enters again is not
        // reparented and the tally stays at 3.
        compare.AfterPack = true;
        bun.SendMessage("OnTriggerEnter2D", foods[0].GetComponent<Collider2D>());
        Assert.Null(foods[0].transform.parent);
        Assert.Equal(3, compare.ServingFoodNumberList[1]);
    }

    [Fact]
    public void AnOrderStaysWithinItsBudget()
    {
        // WriteNumber is rerolled 200 times so the bounds hold across many orders: each food 0 to
        // 3, a total of 1 to 5, and each maxFoodNumber mirroring the order.
        for (int i = 0; i < 200; i++)
        {
            numbers.WriteNumber();
            Assert.All(numbers.RandomNumberList, n => Assert.InRange(n, 0, 3));
            Assert.InRange(numbers.RandomNumberList.Sum(), 1, 5);
            Assert.Equal(numbers.RandomNumberList, numbers.Foods.Select(f => f.maxFoodNumber));
        }
    }

    [Fact]
    public void FoodFallsWhileThePanIsFreeAndBunsComeOneAtATime()
    {
        Assert.Equal("0", bun.name);
        Assert.Same(bun, pan.NewBreadBottom);
        Assert.Equal(-3, bun.transform.position.y, 3);
        Assert.False(bunGenerator.StopGenerateFood);
        Assert.Equal(1, GameObject.Find("GenerateParent").transform.childCount);
        var generator = Find<GenerateFoods>("FoodGenerator");
        // Counts spawned food as clones tagged Y1_ that are not Y1_Bread buns.
        Func<int> count = () => Engine.Objects.Count(o => o.name.EndsWith("(Clone)") && o.tag != "Y1_Bread" && o.tag.StartsWith("Y1_"));
        int before = count();
        // Exactly one piece falls within 1.05 seconds, and the FoodPredict sprite names the food
        // at generator.index in the order Cheese, Meat, Tomato, Vegetable.
        Engine.Run(1.05f, 0.01f);
        Assert.Equal(before + 1, count());
        Assert.Equal("Cheese Meat Tomato Vegetable".Split()[generator.index], Find<SpriteRenderer>("FoodPredict").sprite.name);

        var check = Find<Y1CheckFood>("PanTrigger");
        var food = Food("Tomato");
        // OnTriggerStay2D marks the pan as holding food; over the next three seconds only one more
        // piece arrives.
        check.SendMessage("OnTriggerStay2D", food.GetComponent<Collider2D>());
        Assert.True(check.isFoodOnPan);
        Engine.Run(3, 0.01f);
        Assert.Equal(before + 2, count());
        // Once the food has left the pan and StopGenerateFood is set, no piece arrives for three
        // seconds.
        check.SendMessage("OnTriggerExit2D", food.GetComponent<Collider2D>());
        Assert.False(check.isFoodOnPan);
        bunGenerator.StopGenerateFood = true;
        Engine.Run(3, 0.01f);
        Assert.Equal(before + 2, count());
    }

    [Fact]
    public void TheNextFoodFavoursTheMostNeededIngredient()
    {
        var generator = Find<GenerateFoods>("FoodGenerator");
        // IndexNumber is private, so it is reached by reflection and called 4000 times for each
        // order.
        var pick = typeof(GenerateFoods).GetMethod("IndexNumber", BindingFlags.Instance | BindingFlags.NonPublic);
        // An empty order gives every food a 25% share. Order 1, 3, 3, 0 gives index 1 55% and the
        // others 15%, so only the first of two tied largest counts is favoured.
        foreach (var (order, shares) in new[] { (new[] { 0, 0, 0, 0 }, new[] { 25, 25, 25, 25 }), (new[] { 1, 3, 3, 0 }, new[] { 15, 55, 15, 15 }) })
        {
            for (int i = 0; i < 4; i++) generator.orderList[i].foodNumber = order[i];
            var picks = Enumerable.Range(0, 4000).Select(_ => (int)pick.Invoke(generator, null)).ToList();
            // Dividing the count by 40 turns 4000 picks into a percentage, allowed three points
            // either way: 2200 picks of index 1 read as 55.
            for (int i = 0; i < 4; i++) Assert.InRange(picks.Count(p => p == i) / 40f, shares[i] - 3, shares[i] + 3);
        }
    }

    [Fact]
    public void HoldingThePanChargesAndReleasingSpinsIt()
    {
        var body = pan.GetComponent<Rigidbody2D>();
        var bar = Find<CanvasGroup>("StrengthSlider");
        var lens = Find<CinemachineVirtualCamera>("VirtualCamera");
        // After 0.2 seconds of pressing nothing spins. By 0.5 seconds the pan charges and turns at
        // about -50, the strength bar shows 0.1 to 0.15, the lens zooms to 4 and the camera
        // follower moves right.
        InputSystem.Press(Y1Scene.PanButton);
        Engine.Run(0.2f, 0.01f);
        Assert.Equal(0, body.angularVelocity);
        Engine.Run(0.3f, 0.01f);
        Assert.True(pan.isCharging);
        Assert.InRange(body.angularVelocity, -52, -48);
        Assert.Equal(1, bar.alpha);
        Assert.InRange(Find<UnityEngine.UI.Slider>("StrengthSlider").value, 0.1f, 0.15f);
        Assert.Equal(4, lens.m_Lens.OrthographicSize, 3);
        Assert.True(GameObject.Find("CameraFollower").transform.position.x > 0.5f);
        // Held a further second, the pan stops turning.
        Engine.Run(1, 0.01f);
        Assert.Equal(0, body.angularVelocity);
        InputSystem.Release(Y1Scene.PanButton);
        // Released at 40 degrees, the pan spins at 600 and stops within 0.52 seconds. It settles
        // to angle 0 with the bar hidden 0.35 seconds later, and the camera is back at size 5 and
        // x 0 after another second.
        pan.transform.localRotation = Quaternion.Euler(0, 0, 40);
        Engine.Step(0.01f);
        Assert.Equal(600, body.angularVelocity);
        Engine.Run(0.52f, 0.01f);
        Assert.Equal(0, body.angularVelocity);
        Engine.Run(0.35f, 0.01f);
        Assert.Equal(0, pan.transform.eulerAngles.z, 2);
        Assert.Equal(0, bar.alpha);
        Engine.Run(1, 0.01f);
        Assert.Equal(5, lens.m_Lens.OrthographicSize);
        Assert.Equal(0, GameObject.Find("CameraFollower").transform.position.x);

        // A press of only 0.1 seconds gives a release spin of 30.
        InputSystem.Press(Y1Scene.PanButton);
        Engine.Run(0.1f, 0.01f);
        InputSystem.Release(Y1Scene.PanButton);
        Engine.Step(0.01f);
        Assert.Equal(30, body.angularVelocity, 0);
    }

    [Fact]
    public void TapsDeliverOrDropTheBurgerUnlessGenerationIsStopped()
    {
        var lens = Find<CinemachineVirtualCamera>("VirtualCamera");
        bunGenerator.StopGenerateFood = true;
        // A triple tap while generation is stopped leaves the bun at y -3.
        Y1Scene.Tap(3);
        Engine.Run(0.6f, 0.01f);
        Assert.Equal(-3, bun.transform.position.y, 3);

        // The count stays while generation is stopped, so the triple tap acts once it goes on.
        bunGenerator.StopGenerateFood = false;
        Engine.Run(0.25f, 0.01f);
        // Once generation resumes, the bun drops below -3.5 within 0.25 seconds and is destroyed
        // within another 0.3. A bun named 1 replaces it and no top bun is made.
        Assert.InRange(bun.transform.position.y, -7, -3.5f);
        Engine.Run(0.3f, 0.01f);
        Assert.False(bun);
        Assert.Equal("1", GameObject.Find("GenerateParent").transform.GetChild(0).name);
        Assert.Empty(Program.Named("TopBun(Clone)"));

        // A charge first, as in play: its camera recovery is then done and does not fight the zoom.
        InputSystem.Press(Y1Scene.PanButton);
        Engine.Run(0.5f, 0.01f);
        InputSystem.Release(Y1Scene.PanButton);
        Engine.Run(2, 0.01f);
        // Taps past three are dropped, so a double tap still works after them.
        bunGenerator.StopGenerateFood = true;
        Y1Scene.Tap(4);
        bunGenerator.StopGenerateFood = false;
        Engine.Run(0.3f, 0.01f);
        // This double tap spawns a dynamic top bun, plays the pan sound and sets StopGenerateFood,
        // and the lens zooms to about 4.5 shortly after.
        Y1Scene.Tap(2);
        Engine.Run(0.25f, 0.01f);
        Assert.Equal(RigidbodyType2D.Dynamic, Program.Named("TopBun(Clone)").Single().GetComponent<Rigidbody2D>().bodyType);
        Assert.True(pan.GetComponent<AudioSource>().isPlaying);
        Assert.True(bunGenerator.StopGenerateFood);
        Engine.Run(0.15f, 0.01f);
        Assert.Equal(4.5f, lens.m_Lens.OrthographicSize, 1);
        // A double tap while the burger ships is kept for later, not read as a second delivery.
        Y1Scene.Tap(2);
        Engine.Run(0.4f, 0.01f);
        Assert.Equal(5, lens.m_Lens.OrthographicSize);
        Assert.Single(Program.Named("TopBun(Clone)"));
    }

    [Fact]
    public void ADeliveredBurgerIsJudgedAgainstTheOrder()
    {
        var clock = Find<Y1Clock>("Clock");
        var anim = Find<SetAnim>("Customer");
        // Runs once with the exact order and once with an empty burger, which can't match because
        // an order totals at least one food.
        foreach (bool right in new[] { true, false })
        {
            // ToArray takes a copy, so the food sent in follows the order as it stood before
            // delivery.
            int[] order = numbers.RandomNumberList.ToArray();
            for (int i = 0; i < 4; i++)
                for (int n = right ? order[i] : 0; n > 0; n--)
                    bun.SendMessage("OnTriggerEnter2D", Food(Y1Scene.Foods[i]).GetComponent<Collider2D>());
            Y1Scene.Tap(2);
            Engine.Run(0.3f, 0.01f);
            var top = Program.Named("TopBun(Clone)").Single();
            // When the top bun enters, it joins the stack: every piece under the bun turns static
            // and only the top bun stays dynamic.
            bun.SendMessage("OnTriggerEnter2D", top.GetComponent<Collider2D>());
            Assert.Same(bun.transform, top.transform.parent);
            var bodies = Enumerable.Range(0, bun.transform.childCount).Select(i => bun.transform.GetChild(i).GetComponent<Rigidbody2D>());
            Assert.All(bodies, b => Assert.Equal(b == top.GetComponent<Rigidbody2D>() ? RigidbodyType2D.Dynamic : RigidbodyType2D.Static, b.bodyType));
            // The conveyor is still idle 1.45 seconds later and moving after one more second,
            // scrolling its texture and carrying the bun to x 1 to 19.
            Engine.Run(1.45f, 0.01f);
            Assert.False(Find<Transformer>("Conveyor").isTransforming);
            float time = clock.timeCounter;
            Engine.Run(1, 0.01f);
            Assert.True(Find<Transformer>("Conveyor").isTransforming);
            Assert.True(Find<SpriteRenderer>("Conveyor").material.mainTextureOffset.x > 0.4f);
            Assert.InRange(bun.transform.position.x, 1, 19);
            Engine.Run(1.1f, 0.01f);
            Assert.False(bun);
            Assert.Equal(right, anim.GenerateRight);
            Assert.Equal(!right, anim.GenerateFalse);
            // The clock loses the 2.1 seconds run since it was read and gains 5 for a right burger
            // or loses 5 for a wrong one: from 20, a right burger reads 22.9.
            Assert.Equal(time - 2.1f + (right ? 5 : -5), clock.timeCounter, 1);
            Assert.Equal(numbers.RandomNumberList, Counters());
            Engine.Run(0.3f, 0.01f);
            Assert.Equal(0, Find<CanvasGroup>("OrderPanel").alpha);
            // Clearing the customer flags and reopening the order readies the next round, and bun
            // is looked up again because the shipped one was destroyed.
            anim.SetBoolGenerateRight_False();
            anim.SetBoolGenerateFalse_False();
            Find<CustomerController>("Customer").OpenOrder();
            Engine.Run(0.5f, 0.01f);
            bun = GameObject.Find("GenerateParent").transform.GetChild(0).gameObject;
        }
    }

    [Fact]
    public void FoodImpactsSplashShakeAndSteamOnce()
    {
        var follower = GameObject.Find("CameraFollower").transform;
        GameObject food = Food("Cheese"), other = Food("Meat");
        // The same collision is sent twice to show the effects fire only once: one sound and a
        // single splash at the contact point.
        var hit = new Collision2D(other.GetComponent<Collider2D>(), other.GetComponent<Rigidbody2D>(), new Vector2(0, -3), new ContactPoint2D(new Vector2(1, 2), new Vector2(0, 1)));
        food.SendMessage("OnCollisionEnter2D", hit);
        food.SendMessage("OnCollisionEnter2D", hit);
        Assert.True(food.GetComponent<AudioSource>().isPlaying);
        var splash = Program.Named("CheeseSplash(Clone)").Single();
        Assert.True(new Vector3(1, 2, 0) == splash.transform.position);
        // Only where the rotation sends the x axis is compared, so any rotation that turns that
        // axis as Euler(-90, -90, 90) does will pass.
        Assert.True(Quaternion.Euler(-90, -90, 90) * new Vector3(1, 0, 0) == splash.transform.rotation * new Vector3(1, 0, 0));
        // Splash scale follows impact speed: speed 3 gives 3 × 0.1 / 0.02 / 420, about 0.036,
        // while speed 90 below would give about 1.07 and reads 1.
        Assert.Equal(3 * 0.1f / 0.02f / 420, splash.transform.localScale.x, 4);
        Engine.Run(0.1f, 0.01f);
        // The camera follower dips to -0.08 at 0.1 seconds and is back at 0 by 0.22.
        Assert.Equal(-0.08f, follower.position.y, 3);
        Engine.Run(0.12f, 0.01f);
        Assert.Equal(0, follower.position.y);
        // The splash is destroyed on the step after its particles stop.
        splash.GetComponent<ParticleSystem>().Stop();
        Engine.Step(0.01f);
        Assert.False(splash);

        var hard = Food("Vegetable");
        hard.SendMessage("OnCollisionEnter2D", new Collision2D(other.GetComponent<Collider2D>(), other.GetComponent<Rigidbody2D>(), new Vector2(0, -90), new ContactPoint2D(Vector2.zero, new Vector2(0, 1))));
        Assert.Equal(1, Program.Named("VegetableSplash(Clone)").Single().transform.localScale.x);

        // A hit from the pan adds Steam as a child of the food at scale 4, and only once for the
        // two messages.
        var panHit = new Collision2D(pan.GetComponent<Collider2D>(), pan.GetComponent<Rigidbody2D>(), new Vector2(0, -3), new ContactPoint2D(Vector2.zero, new Vector2(0, 1)));
        other.SendMessage("OnCollisionEnter2D", panHit);
        other.SendMessage("OnCollisionEnter2D", panHit);
        var steam = Program.Named("Steam(Clone)").Single();
        Assert.Same(other.transform, steam.transform.parent);
        Assert.Equal(Vector3.one * 4, steam.transform.localScale);
        // Moving the food to y -5 destroys it, along with its steam, on the next step.
        other.transform.position = new Vector3(0, -5, 0);
        Engine.Step(0.01f);
        Assert.False(other);
        Assert.False(steam);
        // Once the customer's End is set, the remaining food is destroyed on the next step.
        Find<CustomerController>("Customer").End = true;
        Engine.Step(0.01f);
        Assert.False(food);
    }
}
