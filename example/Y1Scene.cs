/*
 * Builds and plays the burger kitchen. Build makes its own builder the only entry in
 * SceneManager.buildList and creates inactive templates for the foods, buns, splashes and steam.
 * It wires the customer, clock, board, food and bun generators, pan, camera and conveyor to one
 * another, setting a cross-reference only once both ends exist. Play opens the game through the
 * board's mouse messages, serves one burger that follows the order and one that does not, and ends
 * with a triple tap on a one-food burger. It then steps until the root is destroyed and prints the
 * scene that is live afterwards. Step turns the pan by its angular velocity after each engine
 * frame, and the kitchen helpers advance time only through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The burger kitchen scene, build index 0: the board that starts a game, the customer with the
/// order panel, the clock, the food and bun generators with their inactive templates, the pan and
/// its strength bar, the virtual camera, the splashes, the steam and the conveyor.
/// </summary>
public static class Y1Scene
{
    /// <summary>
    /// These are the layer numbers for food and pan objects; the masks built from them are 1
    /// &lt;&lt; 8 (256) for food and 1 &lt;&lt; 9 (512) for the pan.
    /// </summary>
    public const int FoodLayer = 8, PanLayer = 9;
    /// <summary>
    /// This order is shared by the counters, the food templates, the FoodType array in Build and
    /// the predict sprites, and GenerateFoods.index is read as an index into it.
    /// </summary>
    public static readonly string[] Foods = { "Cheese", "Meat", "Tomato", "Vegetable" };

    /// <summary>
    /// A sprite identified only by its name, which the printouts use to tell the board's closed and
    /// open faces apart.
    /// </summary>
    private static Sprite Placeholder(string name) => new Sprite { name = name };

    public static GameObject Build()
    {
        // Cleared and then given one builder, so build index 0 rebuilds this scene. A rebuild
        // through that entry clears the list again, so it keeps a single entry instead of growing.
        SceneManager.buildList.Clear();
        SceneManager.buildList.Add(() => Build());
        GameObject root = Program.Make("Y1Scene");
        Transform at = root.transform;
        var templates = Program.Make("Templates", at);
        // Everything created under Templates inherits its inactive state, so the food, bun, splash
        // and steam templates stay out of play.
        templates.SetActive(false);

        var board = Program.Make("Board", at, 0, 8);
        var word = Program.Make("Word", board.transform);
        word.Add<SpriteRenderer>().sprite = Placeholder("BoardClosed");
        // The customer and order panel start at the positions later given as originalPosition
        // (-12, 0, 0) and orderOriginalPosition (0, -300, 0), with the panel invisible.
        var customer = Program.Make("Customer", at, -12, 0);
        var panel = Program.Make("OrderPanel", customer.transform);
        panel.AddComponent<RectTransform>().anchoredPosition = new Vector2(0, -300);
        panel.Add<CanvasGroup>().alpha = 0;
        var counters = Foods.Select(food =>
        {
            var counter = Program.Make(food + "Count", panel.transform);
            counter.Add<TextMeshProUGUI>();
            return counter.Add<Y1FoodNumber>();
        }).ToList();
        var numbers = Program.Make("NumberControl", at).Add<Y1NumberControl>(("Foods", counters), ("MaxNumberOfFoods", 6), ("MaxNumberOfFood", 3));
        var clockText = Program.Make("Clock", at);
        clockText.Add<TextMeshProUGUI>();
        // The Board component is added here because the clock needs it, but its own fields are set
        // near the end, once the CustomerController exists.
        var clock = clockText.Add<Y1Clock>(("time", 30f), ("board", board.Add<Board>()));
        var notices = Program.Make("Notice", at);
        notices.Add<CanvasGroup>().alpha = 0;
        var music = Program.Make("Music", at);
        music.Add<AudioSource>();
        var generateParent = Program.Make("GenerateParent", at).Add<GenerateParent>();

        var follower = Program.Make("CameraFollower", at);
        var camera = Program.Make("VirtualCamera", at);
        camera.Add<CinemachineVirtualCamera>();
        var shake = camera.Add<ShakeCamera>(("duration", 0.2f), ("size", 4.5f), ("CameraFollower", follower));
        var slider = Program.Make("StrengthSlider", at);
        slider.Add<CanvasGroup>().alpha = 0;
        slider.Add<Slider>();
        var pan = Program.Make("Pan", at, 0, -2, layer: PanLayer);
        pan.Add<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        pan.Add<AudioSource>();
        pan.Add<BoxCollider2D>();
        // The trigger sits 0.5 above the pan, at world y -1.5, which is where Cook places food
        // before telling this trigger it is there.
        var panTrigger = Program.Make("PanTrigger", pan.transform, 0, 0.5f, layer: PanLayer);
        panTrigger.Add<BoxCollider2D>().isTrigger = true;
        // The mask 1 << FoodLayer (256) matches the layer given to the food templates.
        var checkFood = panTrigger.Add<Y1CheckFood>(("FoodLayer", (LayerMask)(1 << FoodLayer)));
        var bunGenerator = Program.Make("BunGenerator", at);
        var generateBottum = bunGenerator.Add<Y1GenerateBottum>(("GenerateParent", generateParent.transform), ("GenerateDuration", 0.5f));
        // The strength bar's Y1StrengthSlider is created inline and handed straight to the
        // controller.
        var player = pan.Add<Y1PlayerControllor>(("strengthSlider", slider.Add<Y1StrengthSlider>(("SlideSpeed", 0.5f), ("WaitTime", 0.5f))),
            ("shakeCamera", shake), ("chargeSpeed", 200f), ("MaxTimeInterval", 0.25f), ("generateBottum", generateBottum),
            ("MaxChargeTime", 1f), ("SpeedMultiplier", 300f), ("_panRecoverTime", 0.3f));
        // Y1GenerateBottum and Y1PlayerControllor refer to each other. The bun generator is made
        // first, so its reference to the controller can only be assigned here.
        generateBottum.playerControllor = player;
        camera.Add<CameraFocus>(("playerControllor", player), ("LookAtObject", follower), ("Panposition", new Vector3(1, -1, 0)),
            ("FocusDuration", 1f), ("RecoverDuration", 1f));

        // One splash template per food, in this list's own order, all under the inactive
        // Templates.
        var splashes = new[] { "Vegetable", "Tomato", "Cheese", "Meat" }.Select(food => Effect(food + "Splash", templates.transform)).ToList();
        var waterSplash = Program.Make("WaterSplash", at).Add<WaterSplash>(("WaterSplashList", splashes));
        var steam = Effect("Steam", templates.transform);
        var conveyor = Program.Make("Conveyor", at, 0, -4);
        conveyor.Add<SpriteRenderer>();
        var transformer = conveyor.Add<Transformer>(("Speed", 0.5f));

        var generator = Program.Make("FoodGenerator", at);
        var generateFoods = generator.Add<GenerateFoods>(("GenerateBottum", generateBottum), ("CheckFood", checkFood), ("timeInterval", 1f), ("orderList", counters));
        var controller = customer.Add<CustomerController>(("generateFoods", generateFoods), ("generateBottum", generateBottum), ("Clock", clock),
            ("notices", notices.Add<Notices>(("Duration", 0.5f))), ("playMusic", music.Add<PlayMusic>()), ("generateParent", generateParent),
            ("originalPosition", new Vector3(-12, 0, 0)), ("targetPosition", new Vector3(-5, 0, 0)), ("Duration", 1f),
            ("orderOriginalPosition", new Vector3(0, -300, 0)), ("orderTargetPosition", new Vector3(0, 100, 0)), ("orderDuration", 0.5f));
        customer.Add<Animator>();
        var setAnim = customer.Add<SetAnim>();
        // Set now that the CustomerController exists. sprites[0] has the same name as the Word's
        // starting sprite, and sprites[1] is the open face.
        board.GetComponent<Board>().Set("customerController", controller).Set("sprites", new List<Sprite> { Placeholder("BoardClosed"), Placeholder("BoardOpen") })
            .Set("Word", word).Set("Duration", 1f).Set("TargetPositionY", 2f);
        // Kept in Foods' order, so Foods[i] gets the FoodType types[i].
        var types = new[] { FoodType.CHEESE, FoodType.MEAT, FoodType.TOMATO, FoodType.VEGETABLE };
        for (int i = 0; i < Foods.Length; i++)
        {
            // The "Y1_" tag prefix is three characters, which Cook strips with Substring(3):
            // "Y1_Tomato" gives "Tomato" and the counter "TomatoCount". Cook looks for new food as
            // unparented clones above y 4.
            var food = Program.Make(Foods[i], templates.transform, 0, 5, "Y1_" + Foods[i], FoodLayer);
            food.Add<Rigidbody2D>().mass = 0.1f;
            food.Add<BoxCollider2D>();
            food.Add<SpriteRenderer>();
            food.Add<AudioSource>();
            food.Add<FoodCollision>(("FoodContectSound", new AudioClip { name = "FoodContact" }), ("FoodLayer", (LayerMask)(1 << FoodLayer)),
                ("waterSplash", waterSplash), ("type", types[i]), ("shakeCamera", shake), ("FoodOnPanSound", new AudioClip { name = "FoodOnPan" }),
                ("PanLayer", (LayerMask)(1 << PanLayer)), ("Steam", steam));
            food.Add<Y1Food>(("customerController", controller));
            // Added in Foods' order, which is how ShowStart maps GenerateFoods.index to a food
            // name.
            generateFoods.Foods.Add(food);
        }
        Program.Make("FoodPredict", at, 3, 4).Add<SpriteRenderer>().gameObject.Add<Y1FoodPredict>(("generateFoods", generateFoods),
            ("FoodSprites", Foods.Select(Placeholder).ToList()));

        // Tagged Y1_Bread, so Cook's search for falling food skips it even though the tag starts
        // with Y1_.
        var top = Program.Make("TopBun", templates.transform, 0, 6, "Y1_Bread");
        top.Add<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        top.Add<SpriteRenderer>();
        top.Add<BoxCollider2D>();
        // This kinematic trigger template is handed to Y1GenerateBottum as Bread_b, while Bun()
        // treats GenerateParent's first child as the current bun.
        var bun = Program.Make("Bun", templates.transform, 0, -8);
        bun.Add<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        bun.Add<BoxCollider2D>().isTrigger = true;
        bun.Add<CompareWithFoodOrder>(("OrderList", counters));
        bun.Add<Y1DeliverFood>(("generateBottum", generateBottum), ("Clock", clock), ("transformer", transformer), ("setAnim", setAnim),
            ("customerController", controller), ("moveDuration", 2f), ("HamburgerTopCover", top), ("NumberControl", numbers),
            ("addTime", 5f), ("reduceTime", 5f));
        bun.Add<Y1DeleteHumburger>(("generateBottum", generateBottum), ("DestroyDuration", 0.5f));
        bun.Add<SetChildrenOrderLayer>();
        generateBottum.Bread_b = bun;
        root.SetActive(true);
        return root;
    }

    /// <summary>
    /// Each particle template gets a ParticleSystem and DestoryVFX under the given parent, which is
    /// the inactive Templates in Build.
    /// </summary>
    private static GameObject Effect(string name, Transform templates)
    {
        var effect = Program.Make(name, templates);
        effect.Add<ParticleSystem>();
        effect.Add<DestoryVFX>();
        return effect;
    }

    /// <summary>
    /// Looks the object up by name on every call, so after a rebuild it finds the live scene's
    /// object.
    /// </summary>
    private static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>Clicks the board and runs until the game has started.</summary>
    public static void StartGame()
    {
        // Enters and clicks the board, as Play does with pauses in between, then steps until
        // customer.Start is set.
        var board = GameObject.Find("Board");
        board.SendMessage("OnMouseEnter");
        board.SendMessage("OnMouseUpAsButton");
        var customer = Find<CustomerController>("Customer");
        while (!customer.Start) Engine.Step(1 / 60f);
    }

    public static void Play()
    {
        var board = GameObject.Find("Board");
        var word = GameObject.Find("Word").transform;
        // Hovering and leaving each get 0.2 s before the word's scale is printed.
        board.SendMessage("OnMouseEnter");
        Engine.Run(0.2f);
        Console.WriteLine($"pointing at the board: its word is scaled {word.localScale.x:0.00}");
        board.SendMessage("OnMouseExit");
        Engine.Run(0.2f);
        Console.WriteLine($"pointer gone: scaled {word.localScale.x:0.00}");
        board.SendMessage("OnMouseUpAsButton");
        Engine.Run(0.3f);
        Console.WriteLine($"clicked: the board turns edge-on ({board.transform.eulerAngles.y:0}°), showing {GameObject.Find("Word").GetComponent<SpriteRenderer>().sprite.name}");
        var customer = Find<CustomerController>("Customer");
        while (!customer.Start) Engine.Step(1 / 60f);
        ShowStart();
        PlayKitchen();
        var root = GameObject.Find("Y1Scene");
        var (foods, clock, music, buns) = (Find<GenerateFoods>("FoodGenerator"), Find<Y1Clock>("Clock"), Find<AudioSource>("Music"), GameObject.Find("GenerateParent").transform);
        // A destroyed root compares false, so the loop runs until the scene is torn down. It
        // prints every 60 frames, and every 15 once the clock's counter is exactly 0. It steps
        // with Engine.Step, so the pan is not turned here.
        for (int frame = 0; root; frame++)
        {
            if (frame % 60 == 0 || clock.timeCounter == 0 && frame % 15 == 0) ShowRunning();
            Engine.Step(1 / 60f);
        }
        // These values are read through references taken before the loop, so they come from the
        // old scene.
        Console.WriteLine($"game ended: End {customer.End}, generating {foods.InGame}, clock counting {clock.isCountDown}, buns left {buns.childCount}, music {music.isPlaying}");
        // These lookups run after the old root is gone, so they find whatever scene is live at
        // that point.
        Console.WriteLine($"scene 0 loaded afresh: board at y {GameObject.Find("Board").transform.position.y:0.0}, order panel alpha " +
                          $"{Find<CanvasGroup>("OrderPanel").alpha}, clock {Find<TextMeshProUGUI>("Clock").text}");
    }

    private static void ShowStart()
    {
        var customer = Find<CustomerController>("Customer");
        var generateFoods = Find<GenerateFoods>("FoodGenerator");
        Console.WriteLine($"game started: board at y {GameObject.Find("Board").transform.position.y:0.0}, customer at {customer.transform.position}, " +
                          $"order panel at {Find<RectTransform>("OrderPanel").anchoredPosition} alpha {Find<CanvasGroup>("OrderPanel").alpha:0.00}");
        Console.WriteLine($"  Start {customer.Start}, first food {Foods[generateFoods.index]}, generating {generateFoods.InGame}, clock {Find<TextMeshProUGUI>("Clock").text} " +
                          $"counting {Find<Y1Clock>("Clock").isCountDown}, bun requested {Find<Y1GenerateBottum>("BunGenerator").GenerateBottum}, " +
                          $"notice alpha {Find<CanvasGroup>("Notice").alpha}, music playing {Find<AudioSource>("Music").isPlaying}");
    }

    private static void ShowRunning()
    {
        var customer = Find<CustomerController>("Customer");
        var clock = Find<TextMeshProUGUI>("Clock");
        // Any clock colour other than exactly Color.red prints as white.
        Console.WriteLine($"clock {clock.text} ({(clock.color == Color.red ? "red" : "white")}); board at y {GameObject.Find("Board").transform.position.y:0.00} " +
                          $"turned {GameObject.Find("Board").transform.eulerAngles.y:0}° showing {GameObject.Find("Word").GetComponent<SpriteRenderer>().sprite.name}; " +
                          $"customer at x {customer.transform.position.x:0.0}; order alpha {Find<CanvasGroup>("OrderPanel").alpha:0.00}; End {customer.End}, " +
                          $"generating {Find<GenerateFoods>("FoodGenerator").InGame}, buns {GameObject.Find("GenerateParent").transform.childCount}, " +
                          $"notice alpha {Find<CanvasGroup>("Notice").alpha:0.00}, music {Find<AudioSource>("Music").isPlaying}");
    }

    public const string PanButton = "<Mouse>/leftButton";

    /// <summary>One frame, with the host's physics turning the pan by its angular velocity.</summary>
    public static void Step()
    {
        Engine.Step(1 / 60f);
        var pan = GameObject.Find("Pan");
        // Turns the pan about z by angularVelocity × deltaTime degrees, so 360°/s over a 1/60 s
        // frame gives 6°. When no Pan is found, the frame runs without any turn.
        if (pan) pan.transform.localRotation *= Quaternion.Euler(0, 0, pan.GetComponent<Rigidbody2D>().angularVelocity * Time.deltaTime);
    }

    private static void Run(float seconds)
    {
        // Seconds are rounded to frames at 60 a second, so 0.5 s is 30 Step calls, 0.3 s is 18 and
        // 0.2 s is 12.
        for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Step();
    }

    /// <summary>Quick presses of the pan button, as a double or triple tap.</summary>
    public static void Tap(int times)
    {
        // Each tap holds the button for one frame and releases it for one. A double tap therefore
        // spans 4 frames, about 0.067 s, which is within the MaxTimeInterval of 0.25 s given to
        // the controller.
        for (int i = 0; i < times; i++)
        {
            InputSystem.Press(PanButton);
            Step();
            InputSystem.Release(PanButton);
            Step();
        }
    }

    private static string Order() => string.Join(" ", Foods.Select(food => $"{food} {Find<TextMeshProUGUI>(food + "Count").text}"));

    /// <summary>
    /// Returns null when GenerateParent has no children, and OnBun needs a bun to exist.
    /// </summary>
    private static GameObject Bun() => GameObject.Find("GenerateParent").transform.childCount > 0 ? GameObject.Find("GenerateParent").transform.GetChild(0).gameObject : null;

    private static string OnBun() => string.Join(", ", Enumerable.Range(0, Bun().transform.childCount).Select(i => Bun().transform.GetChild(i).name));

    /// <summary>Waits for the next food to fall, lands it on the pan, flips it, and puts it on the bun
    /// if the order still needs it, else lets it fall off.</summary>
    private static void Cook(bool followOrder)
    {
        GameObject food = null;
        while (food == null)
        {
            Step();
            // New food is an unparented clone whose tag starts with Y1_ but is not Y1_Bread,
            // sitting above y 4. The parent test skips food that has been parented, such as the
            // items OnBun lists.
            food = Engine.Objects.FirstOrDefault(o => o.name.EndsWith("(Clone)") && o.tag != "Y1_Bread" && o.tag.StartsWith("Y1_") && o.transform.parent == null && o.transform.position.y > 4);
        }
        var pan = GameObject.Find("Pan");
        // Puts the food at y -1.5, the PanTrigger's world height, then delivers the pan's
        // collision and the trigger's stay call that such a contact would produce.
        food.transform.position = new Vector3(0, -1.5f, 0);
        food.SendMessage("OnCollisionEnter2D", new Collision2D(pan.GetComponent<Collider2D>(), pan.GetComponent<Rigidbody2D>(), new Vector2(0, -4), new ContactPoint2D(new Vector2(0, -1.5f), Vector3.up)));
        GameObject.Find("PanTrigger").SendMessage("OnTriggerStay2D", food.GetComponent<Collider2D>());
        InputSystem.Press(PanButton);
        // Holding the button for 0.5 s, 30 Step calls, before the print lets the pan, the bar and
        // the camera change while charging.
        Run(0.5f);
        Console.WriteLine($"  {food.tag.Substring(3)} on the pan; holding: the pan turned to {pan.transform.eulerAngles.z:0}°, bar alpha {Find<CanvasGroup>("StrengthSlider").alpha} " +
                          $"at {Find<Slider>("StrengthSlider").value:0.00}, camera size {Find<Cinemachine.CinemachineVirtualCamera>("VirtualCamera").m_Lens.OrthographicSize:0.00}");
        InputSystem.Release(PanButton);
        Step();
        Console.WriteLine($"  released: the pan spins at {pan.GetComponent<Rigidbody2D>().angularVelocity:0}°/s");
        Run(0.2f);
        // The exit call tells the pan trigger the food has left before the food is sorted.
        GameObject.Find("PanTrigger").SendMessage("OnTriggerExit2D", food.GetComponent<Collider2D>());
        var counter = Find<Y1FoodNumber>(food.tag.Substring(3) + "Count");
        // && binds before ||. The food is thrown off when following the order and its counter is
        // already 0, or when not following it and the bun already holds something.
        if (followOrder && counter.foodNumber == 0 || !followOrder && Bun().transform.childCount > 0)
        {
            food.transform.position = new Vector3(4, -6, 0);
            Console.WriteLine($"  {food.tag.Substring(3)} flipped off the pan");
            return;
        }
        var bun = Bun();
        var below = bun.transform.childCount > 0 ? bun.transform.GetChild(bun.transform.childCount - 1).gameObject : null;
        // Each item goes 0.3 higher per layer on the bun, so the first lands at +0.3 and the
        // second at +0.6.
        food.transform.position = bun.transform.position + new Vector3(0, 0.3f * (bun.transform.childCount + 1), 0);
        bun.SendMessage("OnTriggerEnter2D", food.GetComponent<Collider2D>());
        // When the bun already holds items, the food also gets a collision with the topmost one,
        // at a relative velocity of (0, -5).
        if (below) food.SendMessage("OnCollisionEnter2D", new Collision2D(below.GetComponent<Collider2D>(), below.GetComponent<Rigidbody2D>(), new Vector2(0, -5), new ContactPoint2D(food.transform.position, Vector3.up)));
        Step();
        Console.WriteLine($"  {food.tag.Substring(3)} flipped onto the bun: {OnBun()}; order left {Order()}");
        // Every active particle system is printed with its place and scale, then stopped.
        foreach (var effect in Engine.Objects.Where(o => o.GetComponent<ParticleSystem>() != null && o.activeInHierarchy).ToList())
        {
            Console.WriteLine($"  {effect.name} at {effect.transform.position} scaled {effect.transform.localScale.x:0.000}, stopped");
            effect.GetComponent<ParticleSystem>().Stop();
        }
    }

    private static void Serve(bool followOrder)
    {
        while (Bun() == null || Find<Y1GenerateBottum>("BunGenerator").StopGenerateFood) Step();
        // Serving starts only once a bun exists and the bun generator's StopGenerateFood flag is
        // clear.
        Console.WriteLine($"serving {(followOrder ? "the order" : "one food")}: order {Order()}, clock {Find<TextMeshProUGUI>("Clock").text}");
        while (Find<Y1NumberControl>("NumberControl").Foods.Sum(f => f.foodNumber) > 0 && (followOrder || Bun().transform.childCount == 0)) Cook(followOrder);
        // The loop above ends when the counters' total reaches 0 or, when not following the order,
        // once one item is on the bun. A double tap follows, then 0.3 s of frames.
        Tap(2);
        Run(0.3f);
        var top = Engine.Objects.First(o => o.name == "TopBun(Clone)");
        Console.WriteLine($"double tap: the top bun drops ({top.GetComponent<Rigidbody2D>().bodyType}), pan sound {GameObject.Find("Pan").GetComponent<AudioSource>().isPlaying}, camera size {Find<Cinemachine.CinemachineVirtualCamera>("VirtualCamera").m_Lens.OrthographicSize:0.00}");
        // The top bun's arrival is sent directly to the current bun's trigger handler.
        Bun().SendMessage("OnTriggerEnter2D", top.GetComponent<Collider2D>());
        var anim = Find<SetAnim>("Customer");
        var clock = Find<Y1Clock>("Clock");
        // The clock counter is read before delivery so the print shows the change; Build set
        // addTime and reduceTime to 5.
        float before = clock.timeCounter;
        while (!anim.GenerateRight && !anim.GenerateFalse) Step();
        Console.WriteLine($"delivered {(anim.GenerateRight ? "right" : "wrong")}: clock {before:0.0} -> {clock.timeCounter:0.0}; new order {Order()}; conveyor offset {Find<SpriteRenderer>("Conveyor").material.mainTextureOffset}");
        // After a second, whichever animation flag fired is cleared and the order is reopened
        // before the next Serve.
        Run(1);
        if (anim.GenerateRight) anim.SetBoolGenerateRight_False();
        else anim.SetBoolGenerateFalse_False();
        Find<CustomerController>("Customer").OpenOrder();
    }

    private static void PlayKitchen()
    {
        // The first serve follows the order, and the second puts a single food on the bun and
        // delivers it.
        Serve(true);
        Serve(false);
        while (Bun() == null || Find<Y1GenerateBottum>("BunGenerator").StopGenerateFood) Step();
        // Cooks a single food, then triple taps. The later 0.6 s run is just past the
        // DestroyDuration of 0.5 given to Y1DeleteHumburger.
        Cook(false);
        Tap(3);
        Console.WriteLine($"triple tap: the burger ({OnBun()}) slides down");
        Run(0.6f);
        Console.WriteLine($"  dropped; a new bun {Bun()?.name}");
    }
}
