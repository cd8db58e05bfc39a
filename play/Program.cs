// The start program: does what Unity's player does for the game. It builds the scenes' objects
// with their Inspector values (the scene files are not here), loads the menu, runs frames of 1/30 s
// and passes on the player's input and Android's answers, read as typed actions, one a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Dreamteck.Splines;

/// <summary>
/// Keeps the region chosen at launch. Main feeds typed actions to Do, and the builders Menu and
/// Level stand in for the scene files, filling the fields the scripts read before any script wakes.
/// </summary>
public static class Game
{
    /// <summary>
    /// Every action that lets time pass advances it in steps of this length, so 1 s is 30 frames.
    /// </summary>
    const float FrameTime = 1 / 30f;
    /// <summary>
    /// Read by Menu each time the menu is built, so a return to the menu keeps the region given at
    /// launch.
    /// </summary>
    static ADManager.gnhw region;

    /// <summary>
    /// The first argument picks the region (en by default). Input is read until the end of the
    /// stream, and an action that throws prints its message while the run goes on.
    /// </summary>
    public static void Main(string[] args)
    {
        Launch(args.Length > 0 ? args[0] : "en");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try { Do(line); }
            catch (Exception e) { Console.WriteLine("cannot do \"" + line + "\": " + e.Message); }
        }
    }

    /// <summary>Starts the game at the menu; "cn" builds ADManager for the CN region, anything else EN.</summary>
    public static void Launch(string area)
    {
        // Clears the objects, timers, saved ints and time scale of an earlier launch, so Launch
        // can be called again in one process.
        Engine.Reset();
        // Any value other than "cn", including a misspelling, gives EN.
        region = area == "cn" ? ADManager.gnhw.CN : ADManager.gnhw.EN;
        // Build index 0 is the menu. Indexes 1 to 4 share the Level builder and differ only in
        // scene name, e.g. index 3 is "Level3".
        SceneManager.builders[0] = ("Menu", Menu);
        for (int i = 1; i <= 4; i++) SceneManager.builders[i] = ("Level" + i, Level);
        // Loads synchronously: when Launch returns, the menu's objects exist and have had Awake
        // and OnEnable; Start waits for the first frame.
        SceneManager.LoadScene(0);
    }

    public static void Do(string line)
    {
        // Words are split on spaces: the action, then an object name, then arguments. An empty
        // line does nothing.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Find sees only active objects, so naming an inactive or missing object leaves target
        // null, and the guarded cases fall to the default message.
        var target = w.Length > 1 ? GameObject.Find(w[1]) : null;
        switch (w[0])
        {
            case "wait":
                // Rounds to whole frames: "wait 0.1" runs 3 frames, "wait 3.4" runs 102 and "wait
                // 0.04" runs 1. Zero or a negative time runs none.
                for (int i = (int)Math.Round(float.Parse(w[1]) / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
                break;
            case "send" when target && w.Length > 2:
                // A fourth word is passed as the single argument, converted to the method's
                // parameter type. Without it, only a method with no parameters matches.
                if (!Engine.Message(target, w[2], w.Length > 3 ? w[3] : null)) Console.WriteLine(w[1] + " has no method " + w[2]);
                break;
            case "touch" when target:
                var player = GameObject.Find("Player");
                // Both sides of the collision get OnTriggerEnter, the player first, each with the
                // other's Collider. This needs an active "Player", which only Level builds.
                Engine.Message(player, "OnTriggerEnter", target.GetComponent<Collider>());
                Engine.Message(target, "OnTriggerEnter", player.GetComponent<Collider>());
                break;
            case "swipe":
                // For exactly one frame there is a single Moved touch and a "Mouse X" axis of the
                // given value. Both are cleared afterwards, so later frames see no input.
                Input.touches = new[] { new Touch { phase = TouchPhase.Moved } };
                Input.mouseX = float.Parse(w[1]);
                Engine.Frame(FrameTime);
                Input.touches = new Touch[0];
                Input.mouseX = 0;
                break;
            case "drag" when target:
                // Presses the button at the target's screen point for one frame. It then moves the
                // pointer to the given x, keeping y and setting z to 0, sends OnMouseDrag directly
                // and runs a second frame with the button still held. For MouseDrag1 at (0, 0, 10)
                // the press is at screen (540, 0, 10).
                Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
                Input.buttonDown = Input.button = true;
                Engine.Frame(FrameTime);
                Input.buttonDown = false;
                Input.mousePosition = new Vector3(float.Parse(w[2]), Input.mousePosition.y, 0);
                Engine.Message(target, "OnMouseDrag");
                Engine.Frame(FrameTime);
                Input.button = false;
                break;
            case "show":
                // One line for each active object, in creation order.
                foreach (var g in GameObject.all.Where(g => g.activeInHierarchy)) Console.WriteLine(Show(g));
                break;
            default:
                Console.WriteLine("unknown action or object: " + line);
                break;
        }
    }

    // What a player would see of an object.
    static string Show(GameObject g)
    {
        // Maps each component to what can be seen of it, e.g. "gauge: fill 0.72 RGBA(0, 1, 1, 1)".
        // Components with nothing to show give null and are dropped.
        var seen = g.components.Select(c => c switch
        {
            Text t => "text \"" + t.text + "\"",
            TextMesh t => "text \"" + t.text + "\" " + t.color,
            Image i => "fill " + i.fillAmount.ToString("0.00") + " " + i.color,
            Animator a => "animator " + string.Join(" ", a.flags.Where(f => f.Value).Select(f => f.Key)),
            ParticleSystem p when p.playing => "particles playing",
            SplineFollower or DragMouse or MouseDrag1 => "at " + g.transform.position,
            _ => null
        }).Where(s => s != null);
        // An object with nothing visible prints its name alone.
        return g.name + (seen.Any() ? ": " + string.Join(", ", seen) : "");
    }

    /// <summary>
    /// Objects are made while Engine.building is set, so SetActive here sends no messages;
    /// LoadScene activates the roots after the builder returns.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Gives back the new component, so its fields can be set.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    /// <summary>
    /// Every field is filled before any script wakes, because LoadScene sends Awake only after the
    /// builder returns; so ADManager already has Locale_area when it wakes.
    /// </summary>
    static void Menu()
    {
        var ad = Add<ADManager>("ADManager");
        ad.Locale_area = region;
        var canvas = Make("Canvas1", ad.transform);
        Make("Image", canvas.transform);
        var test = Make("ADTest", canvas.transform);
        foreach (var name in new[] { "InsertTest", "videoTest", "gameCenterDialog" }) Make(name, test.transform);
        // bannerTest gets a RectTransform with a rect height of 100.
        Add<RectTransform>("bannerTest", test.transform).rect.height = 100;

        Add<AudioManager>("AudioManager").sounds = new[] { "LevelCom", "LevelFail" }
            .Select(n => new Sound { name = n, clip = new AudioClip { name = n } }).ToArray();

        var loader = Add<levelloder>("levelloder");
        loader.menu = Make("menu", loader.transform);
        // shop and loading start inactive, so their InsShow and InertEnable scripts first wake
        // when the menu shows them.
        loader.shop = Make("shop", loader.transform, false);
        var shopAd = loader.shop.AddComponent<InsShow>();
        shopAd.ShowOnEnable = shopAd.IsDelay = true;
        shopAd.DelayTime = 0.5f;
        loader.shop.AddComponent<InertEnable>();
        loader.loading = Make("loading", loader.transform, false);
        var loadingAd = loader.loading.AddComponent<InsShow>();
        loadingAd.RefreshBanner = loadingAd.ShowOnDisable = true;
        loader.loading.AddComponent<InertEnable>().isdelay = true;

        var num = Add<levelnum>("levelnum");
        num.levelnum1 = Add<Text>("levelnum1", num.transform);
        num.levelnum2 = Add<Text>("levelnum2", num.transform);
        Add<loadingEnable>("splash");
        Add<MoreScript>("More");
        Add<YszcScripte>("Privacy");
        Add<ADGGType>("videoButton");

        var vivo = Add<VivoScript>("VivoScript");
        vivo.btn1 = Make("btn1", vivo.transform);
        vivo.gamecenterLayer = Make("gamecenterLayer", vivo.transform, false);
        vivo.gamecenterLayer.AddComponent<InsShow>().ShowOnEnable = true;
        vivo.btn2 = Make("btn2", vivo.gamecenterLayer.transform);
    }

    /// <summary>
    /// Builds one level: UI panels, the player with its dresses, money stacks, texts, particles and
    /// gauge, one tagged object for each pickup or obstacle, paired math gates, and the drag
    /// targets.
    /// </summary>
    static void Level()
    {
        var ui = Add<UiManager>("UiManager");
        ui.winpanel = Make("winpanel", ui.transform);
        ui.losspanel = Make("losspanel", ui.transform);
        ui.levelNo = Add<Text>("levelNo", ui.transform);
        ui.tishichuang = Make("tishichuang", ui.transform, false);
        ui.pause = Make("pause", ui.transform, false);

        var player = Make("Player", tag: "Player");
        player.AddComponent<Collider>();
        var run = player.AddComponent<CareerRushPlayer>();
        var goal = player.AddComponent<reached>();
        run.spline = player.AddComponent<SplineFollower>();
        var body = player.transform;
        // Five dresses, with only Dress0 active. Each gets an Animator, so PlayerAnim[i] belongs
        // to Dress i.
        run.Dresses = Enumerable.Range(0, 5).Select(i => Make("Dress" + i, body, i == 0)).ToArray();
        run.PlayerAnim = run.Dresses.Select(d => d.AddComponent<Animator>()).ToArray();
        run.MoneyParent = Make("MoneyParent", body);
        // 61 money stacks, CareerMoney0 to CareerMoney60, all inactive at first.
        run.CareerMoney = Enumerable.Range(0, 61).Select(i => Make("CareerMoney" + i, run.MoneyParent.transform, false)).ToArray();
        run.plus2Text = Make("plus2Text", body, false);
        run.plus5Text = Make("plus5Text", body, false);
        run.plus10Text = Make("plus10Text", body, false);
        run.plus20Text = Make("plus20Text", body, false);
        run.minus2Text = Make("minus2Text", body, false);
        run.minus5Text = Make("minus5Text", body, false);
        run.minus10Text = Make("minus10Text", body, false);
        run.minus20Text = Make("minus20Text", body, false);
        run.cashParticleWin = Add<ParticleSystem>("cashParticleWin", body);
        run.cashParticleLoose = Add<ParticleSystem>("cashParticleLoose", body);
        run.DressChangeParticle = Add<ParticleSystem>("DressChangeParticle", body);
        run.levelCompleteParticle = Add<ParticleSystem>("levelCompleteParticle", body);
        run.statusText = Add<TextMesh>("statusText", body);
        run.totalCash = Add<Text>("totalCash");
        run.GaugeAnim = Add<Animator>("gaugeHolder");
        run.gaugeImg = Add<Image>("gauge", run.GaugeAnim.transform);
        run.DoorAnim = Add<Animator>("door");
        run.taptostart = Make("taptostart");

        goal.sliderholder = Make("sliderholder");
        goal.s1 = Add<Slider>("slider", goal.sliderholder.transform);
        goal.finalline = Make("finalline");
        // reached and UiManager share the same win and loss panels.
        goal.winpanel = ui.winpanel;
        goal.losspanel = ui.losspanel;
        goal.pop = Make("pop");
        goal.pop1 = Make("pop1");

        // One object to run into for each tag, named after it.
        foreach (var tag in new[] { "Cash", "bundle_cash", "atm_machine", "atm_machine_loss", "GoodDoor", "BadDoor", "Trash",
            "badBag", "Npc", "clown", "gamer", "astronaut", "racer", "Finish", "goal" })
            Make(tag, tag: tag).AddComponent<Collider>();
        // Find succeeds here because the level's objects are already active while it is built.
        var finish = GameObject.Find("Finish");
        finish.AddComponent<winloss>().winFX = Make("winFX", finish.transform, false);

        // Math gates in pairs: passing one switches its pair off.
        Gates(type_operation.add, 20, type_operation.decrease, 10);
        Gates(type_operation.multi, 2, type_operation.div, 2);
        Gates(type_operation.taxes, 20, type_operation.rdm_taxes, 20);
        Gates(type_operation.fls, 2, type_operation.tr, 2);

        var power = Add<PowerUp>("PowerUp", Make("PowerUpParent").transform);
        power.gameObject.AddComponent<Collider>();
        power.gameObject.AddComponent<Rigidbody>();
        // In front of the camera, at depth 10.
        Add<DragMouse>("DragMouse").transform.position = new Vector3(0, 0, 10);
        var drag1 = Add<MouseDrag1>("MouseDrag1");
        drag1.gameObject.AddComponent<Collider>();
        drag1.transform.position = new Vector3(0, 0, 10);
    }

    /// <summary>
    /// Makes two gates tagged "opera" that point at each other through other_collider.
    /// </summary>
    static void Gates(type_operation type1, int number1, type_operation type2, int number2)
    {
        OperationType Gate(type_operation type, int number)
        {
            // fls and tr, the last two values, are named without their number; the others append
            // it, so add with 20 gives "add20".
            var gate = Add<OperationType>(type + (type >= type_operation.fls ? "" : number.ToString()));
            gate.gameObject.tag = "opera";
            gate.gameObject.AddComponent<Collider>();
            gate.type = type;
            gate.number = number;
            return gate;
        }
        var a = Gate(type1, number1);
        var b = Gate(type2, number2);
        a.other_collider = b;
        b.other_collider = a;
    }
}
