// The host's part that Unity would do: the prefabs, the scenes built out of the game's own classes, and boot.
using System;
using System.Collections.Generic;
using Assets.Plugins.RichUnity.Audio;
using Assets.Plugins.RichUnity.Cameras;
using Assets.Plugins.RichUnity.Lerps;
using Assets.Plugins.RichUnity.Save;
using Assets.Plugins.RichUnity.Spawners;
using Assets.Plugins.RichUnity.Utils;
using Assets.Scripts.Cameras;
using Assets.Scripts.Coins;
using Assets.Scripts.DailyGift;
using Assets.Scripts.Dragging;
using Assets.Scripts.Effects;
using Assets.Scripts.Games.JumpingPony;
using Assets.Scripts.Items;
using Assets.Scripts.Items.Potions;
using Assets.Scripts.Loot;
using Assets.Scripts.MainMenu;
using Assets.Scripts.Managers;
using Assets.Scripts.Movables;
using Assets.Scripts.Save.DataLoaders;
using Assets.Scripts.UI;
using Assets.Scripts.UI.ItemsWindows;
using Assets.Scripts.UI.Minigames;
using Assets.Scripts.Utils;
using Games;
using Games.PaintThePony;
using Managers;
using Ponies;
using Ponies.Appearance;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Scene names serve both as SceneManager keys in Boot and as the names the jobs pass to
    /// LoadScene and LocationChangeManager, so renaming one changes both sides at once.
    /// </summary>
    public const string Home = "Home", Jumping = "JumpingPony", Paint = "PaintThePony", Menu = "MainMenu";
    /// <summary>
    /// Order matters: Jobs.Potions pairs index i with the needs Health, Hygiene, Fun, Rest,
    /// Satiety, Toilet, so a reordered array gives a potion the wrong need. RegisterPrefabs names
    /// each prefab after its type name.
    /// </summary>
    public static readonly Type[] Potions = { typeof(HealthPotion), typeof(HygienePotion), typeof(FunPotion), typeof(RestPotion), typeof(SatietyPotion), typeof(ToiletPotion) };
    /// <summary>
    /// Holds root objects made without a parent. Make keeps them inactive until Activate wakes the
    /// whole batch.
    /// </summary>
    static readonly List<GameObject> building = new List<GameObject>();

    // Starts the game as the engine would: prefabs, scenes, the persistent managers, then the home scene.
    public static void Boot(string dataPath, bool desktop = false)
    {
        // The daytime server is made and started only on the first Boot. Restart reaches here
        // again and keeps the same server and port.
        if (Daytime == null) { Daytime = new Daytime.DaytimeServer(); Daytime.Start(); }
        // Kept so Restart can boot again with the same save folder and mode.
        DataPath = dataPath; Desktop = desktop;
        Host.Reset();
        // A fixed seed makes random draws repeat from run to run, so job output can be compared.
        UnityEngine.Random.InitState(7);
        // Saves land under the given folder, so a Restart reads back what the previous boot wrote
        // there.
        Application.persistentDataPath = dataPath;
        // Network time is read from the local daytime server on loopback. LootBoxJob moves that
        // server's clock to skip waits.
        NetworkDateTime.Host = "127.0.0.1";
        NetworkDateTime.Port = Daytime.Port;
        // Prefabs must be registered before any scene builds: BuildHome loads furniture prefabs
        // from Resources while it builds.
        RegisterPrefabs();
        // Each scene is registered as a builder callback, which runs when that scene name is
        // loaded.
        SceneManager.Register(Home, BuildHome);
        SceneManager.Register(Jumping, BuildJumpingPony);
        SceneManager.Register(Paint, BuildPaint);
        SceneManager.Register(Menu, BuildMenu);
        // The managers root has no parent, so it stays inactive while its components are added and
        // set, and wakes at the Activate below.
        var managers = Make("Managers");
        Add<DataSaveManager>(managers); Add<StableDataLoader>(managers); Add<PPNGameDataLoader>(managers);
        Add<MasterOfCoin>(managers); Add<LocationChangeManager>(managers); Add<LootBoxManager>(managers);
        Add<DesktopManager>(managers); Add<MySteamManager>(managers);
        // Descriptor order fixes the minigame indices: 0 is Jumping Pony and 1 is Paint the Pony,
        // which Jobs.Menu opens.
        var minigames = Add<MinigamesManager>(managers);
        minigames.Descriptors.Add(new MinigameDescriptor { Title = "Jumping Pony", SceneName = Jumping });
        minigames.Descriptors.Add(new MinigameDescriptor { Title = "Paint the Pony", SceneName = Paint });
        Activate();
        // DesktopManager.Instance is read only after Activate has woken the managers object.
        DesktopManager.Instance.DesktopModeOn = desktop;
        SceneManager.LoadScene(Home);
        // One short step after loading home lets the freshly built scene run its first frame
        // before control returns.
        Host.Step(0.02f);
    }

    public static Daytime.DaytimeServer Daytime { get; private set; }
    public static string DataPath { get; private set; }
    static bool Desktop;

    // Quitting: the engine sends OnApplicationQuit, on which the loaders save.
    public static void Quit() => Host.Broadcast("OnApplicationQuit");

    // Quits and starts the game again on the same saved data.
    public static void Restart() { Quit(); Boot(DataPath, Desktop); }

    /// <summary>
    /// Steps the host in fixed slices of dt until the given seconds have passed.
    /// </summary>
    public static void Run(float seconds, float dt = 0.1f)
    {
        // The 1e-4 margin absorbs float drift in t. Run(1) with dt 0.1 gives ten steps, not an
        // eleventh from t ending just under 1. Run(1.05f) gives eleven, because t = 1.0 is still
        // below 1.0499.
        for (float t = 0; t < seconds - 1e-4f; t += dt) Host.Step(dt);
    }

    /// <summary>
    /// Objects with a parent stay active under it. Unparented roots are turned off and queued, so
    /// their components can be added and set before any of them wakes.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, string tag = null)
    {
        var g = new GameObject(name);
        if (tag != null) g.tag = tag;
        // Passing false keeps the new object's local transform, so later localPosition values are
        // relative to the parent.
        if (parent != null) g.transform.SetParent(parent, false);
        else { g.SetActive(false); building.Add(g); }
        return g;
    }

    /// <summary>
    /// The optional setter runs right after AddComponent. When the object's root is still inactive,
    /// that is before the component wakes, so fields set here are in place when it starts.
    /// </summary>
    public static T Add<T>(GameObject g, Action<T> set = null) where T : Component
    {
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    // Wakes what was built, in order, as the engine does once a scene's objects are all there.
    public static void Activate()
    {
        // The list is copied and cleared before waking, so roots made while these objects activate
        // go to a fresh batch and wait for the next Activate, instead of changing the list
        // mid-loop.
        var roots = building.ToArray();
        building.Clear();
        foreach (var g in roots) g.SetActive(true);
    }

    /// <summary>
    /// A Text on a new child object, used for labels that scripts fill in.
    /// </summary>
    static Text Label(Transform parent, string name) => Add<Text>(Make(name, parent));

    /// <summary>
    /// Makes n placeholder sprites named Sprite0, Sprite1 and so on, for items that swap frames.
    /// </summary>
    static Sprite[] Sprites(int n)
    {
        var s = new Sprite[n];
        for (int i = 0; i < n; i++) s[i] = new Sprite { name = "Sprite" + i };
        return s;
    }

    /// <summary>
    /// Builds a play item prefab with renderer, collider, animator, sound and drag support. The
    /// description component is added by type and cast to ItemDescription to set its price, so a
    /// description type outside that hierarchy throws. The item component is returned so callers
    /// can set item-specific fields.
    /// </summary>
    static Component Item(string name, Type item, Type description, int price)
    {
        var p = Host.Prefab(name);
        Add<SpriteRenderer>(p, r => r.sprite = new Sprite { name = name });
        Add<BoxCollider2D>(p); Add<Animator>(p); Add<SoundSource>(p); Add<DraggableItem>(p);
        ((ItemDescription)p.AddComponent(description)).Price = price;
        // Every play item prefab goes under one Resources path; the same path is passed for each.
        Resources.Register("Prefabs/Items/PlayItems", p);
        return p.AddComponent(item);
    }

    static void RegisterPrefabs()
    {
        // Apple is food priced 10 with a food value of 2.
        Item("Apple", typeof(Food), typeof(FoodDescription), 10).GetComponent<FoodDescription>().Value = 2;
        Item("Ball", typeof(Toy), typeof(ToyDescription), 20);
        // Each potion prefab is named after its type, costs 30 and gets two sprites. Jobs.Potions
        // spawns them by these type names.
        foreach (var type in Potions) ((Potion)Item(type.Name, type, typeof(PotionDescription), 30)).Sprites = Sprites(2);
        // The milk bottle uses FoodDescription with value 5 and four sprites.
        var milk = (MilkBottle)Item("MilkBottle", typeof(MilkBottle), typeof(FoodDescription), 40);
        milk.Sprites = Sprites(4);
        milk.GetComponent<FoodDescription>().Value = 5;
        var syringe = (Syringe)Item("Syringe", typeof(Syringe), typeof(ToyDescription), 50);
        syringe.sprites = Sprites(2);
        syringe.injSpeed = 1f;
        // A furniture prefab puts its FurniturePiece on the root and a flippable MovableObject on
        // a child named Sprite. Jobs.Furniture relies on that child and on the parent's name when
        // listing flipped pieces.
        foreach (var name in new[] { "Sofa", "Lamp" })
        {
            var p = Host.Prefab(name);
            Add<FurniturePiece>(p, f => f.Price = 100);
            var sprite = Host.Prefab("Sprite", p.transform);
            Add<SpriteRenderer>(sprite, r => r.sprite = new Sprite { name = name });
            Add<MovableObject>(sprite, m => m.Flippable = true);
            Resources.Register("Prefabs/Items/Furniture", p);
        }
    }

    /// <summary>
    /// The main camera root carries the MainCamera tag, panning, swiping and the event system.
    /// SwipeCamera starts disabled. The Camera component is added last and returned.
    /// </summary>
    static Camera MainCamera(Vector3 position)
    {
        var g = Make("Main Camera", null, "MainCamera");
        g.transform.position = position;
        Add<SmoothMover>(g); Add<SmoothPanningCamera>(g);
        Add<SwipeCamera>(g, s => s.enabled = false);
        Add<EventSystem>(g);
        // The child camera holds a colour correction effect that starts off. Jobs.Sky reads its
        // enabled flag as the night filter.
        var filtered = Make("FilteredCamera", g.transform);
        Add<Camera>(filtered); Add<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>(filtered, c => c.enabled = false);
        return Add<Camera>(g);
    }

    /// <summary>
    /// The Rubies label is a child of the canvas itself, not of the display that writes to it.
    /// </summary>
    static void RubyPanel()
    {
        var canvas = Make("Canvas");
        Add<RubyDisplay>(Make("RubyDisplay", Make("RubyPanel", canvas.transform).transform), r => r.Text = Label(canvas.transform, "Rubies"));
    }

    /// <summary>
    /// Builds the home scene. All roots stay inactive until the Activate near the end, and the
    /// windows and popups are hidden only after that.
    /// </summary>
    static void BuildHome()
    {
        MainCamera(new Vector3(0, 0, -10));
        RubyPanel();
        var ui = Make("UI");
        var furnitureWindow = Add<FurnitureWindow>(Make("FurnitureWindow", ui.transform));
        var itemsWindow = Add<PlayItemsWindow>(Make("PlayItemsWindow", ui.transform));
        // The menu window is made inside the setter, so it exists before the menu component wakes.
        var menu = Add<OpenMinigamesMenuUI>(Make("MinigamesMenu", ui.transform), m => m.MenuWindow = Make("MenuWindow", ui.transform));
        Add<ToInventoryUI>(Make("ToInventory", ui.transform));
        var inventory = Add<Inventory>(Make("Inventory"), i =>
        {
            i.OpenInventoryButton = Add<Button>(Make("InventoryButton", ui.transform));
            var popup = Make("PlusOne", ui.transform);
            // The +1 popup's lerper hides its object at the end. InventoryJob checks it is shown
            // right after an add and gone after 2 s.
            i.ValueChangedLerper = Add<Lerper>(popup, l => l.HideOnEnd = true);
            i.ValueChangedLabel = Add<Text>(popup, t => t.text = "+1");
        });
        var managers = Make("HomeManagers");
        Add<GameStateManager>(managers); Add<GrabPointer>(managers); Add<PoniesManager>(managers); Add<GamePauser>(managers);
        Add<FirstLaunchManager>(managers, f => f.StartRubyValue = 50);
        // Lit house windows start off. DayNightManager is handed both the sky and the windows to
        // switch.
        Add<DayNightManager>(managers, d => { d.Sky = Make("Sky", managers.transform); d.HouseWindows = Make("HouseWindows", managers.transform); d.HouseWindows.SetActive(false); });
        // One room to the left, two to the right and a 20-wide back wall. The zoomer below
        // receives this same Rooms component.
        var rooms = Add<Assets.Scripts.Rooms.Rooms>(managers, r => { r.LeftRoomsNumber = 1; r.RightRoomsNumber = 2; r.BackWallWidth = 20; });
        Add<CameraZoomer>(managers, z =>
        {
            // ZoomNumber 2 sets the zoom steps the up and down buttons move through, which
            // Jobs.Zoom walks past on purpose.
            z.ZoomNumber = 2; z.ZoomPositionOffset = new Vector3(0, -1, 3); z.DistanceZoomEnabled = true;
            z.DistanceZoomSmoothTime = 0.5f; z.ZoomedYZ = new Vector2(2, -30); z.Rooms = rooms;
            z.ZoomUpButton = Add<Button>(Make("ZoomUp", ui.transform));
            z.ZoomDownButton = Add<Button>(Make("ZoomDown", ui.transform));
        });
        BuildPony(new Vector3(0, -2, 0));
        var furniture = Make("Furniture");
        Add<FurnitureManager>(furniture, f => f.SceneNames.Add(Home));
        // x is increased before each use, so the first loaded piece sits at x 4, the next at 6, in
        // LoadAll order.
        var x = 2;
        foreach (var piece in Resources.LoadAll<FurniturePiece>("Prefabs/Items/Furniture"))
            UnityEngine.Object.Instantiate(piece, furniture.transform).transform.localPosition = new Vector3(x += 2, 0, 0);
        Add<PlayItemsManager>(Make("PlayItems"), p => p.SceneNames.Add(Home));
        var shower = Make("Shower");
        shower.transform.position = new Vector3(8, 0, 0);
        var washArea = Make("WashArea", shower.transform);
        Add<ShowerWashArea>(washArea);
        Add<Shower>(shower, s =>
        {
            s.WaterSource = Add<WaterSource>(shower);
            s.UseButton = Add<InWorldButton>(Make("ShowerButton", shower.transform));
            // The wash area's trigger collider starts disabled. The shower's button is what turns
            // it and the water on.
            s.Collider = Add<BoxCollider2D>(washArea, c => { c.isTrigger = true; c.enabled = false; });
        });
        // The bin carries the TrashContainer tag and sits at -8,-3, where Jobs.Bin spawns its
        // ball.
        var bin = Make("Bin", null, "TrashContainer");
        bin.transform.position = new Vector3(-8, -3, 0);
        Add<BoxCollider2D>(bin, c => c.isTrigger = true);
        Make("ItemOutline", bin.transform).SetActive(false);
        Add<SoundSource>(Make("BinSound", bin.transform));
        // Windows and popups are switched off only after Activate, so their components have woken
        // once before being hidden.
        Activate();
        ToInventoryUI.Instance.Hide();
        furnitureWindow.gameObject.SetActive(false);
        itemsWindow.gameObject.SetActive(false);
        menu.MenuWindow.SetActive(false);
        inventory.ValueChangedLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the pony. The hitbox child is tagged Pony and named Hitbox, which Jobs.PonyHitbox
    /// finds by name.
    /// </summary>
    static void BuildPony(Vector3 position)
    {
        var root = Make("Pony");
        root.transform.position = position;
        var hitbox = Make("Hitbox", root.transform, "Pony");
        Add<BoxCollider2D>(hitbox, c => c.isTrigger = true);
        var body = Make("Body", root.transform);
        var head = Make("Head", body.transform);
        head.transform.localPosition = new Vector3(1, 1, 0);
        Add<Mouth>(Make("Mouth", head.transform));
        var draggable = Make("Draggable", body.transform);
        Add<SpriteRenderer>(draggable, r => r.sprite = new Sprite { name = "Pony" });
        Add<BoxCollider2D>(draggable);
        Add<DraggablePony>(draggable);
        var bubbles = Make("Bubbles", root.transform);
        // Three soap bubbles start hidden. Jobs.Shower turns them on to soap the pony.
        for (int i = 0; i < 3; i++) Make("Bubble" + i, bubbles.transform).SetActive(false);
        Add<Stink>(Make("Stink", root.transform), s => { s.MinRate = 1; s.MaxRate = 20; });
        Add<Pony>(root, p =>
        {
            p.Flyer = true;
            p.body = Add<PonyBody>(body, b => b.Head = head.transform);
            p.BubbleContainer = Add<BubbleContainer>(bubbles);
            // All six needs start at 5. They are set in the setter, before the pony wakes.
            foreach (var need in new[] { p.ponyData.Health, p.ponyData.Hygiene, p.ponyData.Fun, p.ponyData.Rest, p.ponyData.Satiety, p.ponyData.Toilet })
                need.CurrentValue = 5;
        });
    }

    /// <summary>
    /// Builds the UI shared by minigames. The returned pair is not used by its caller here.
    /// </summary>
    static (MinigamesScoreUI, MinigameGameOverUI) MinigameUI()
    {
        RubyPanel();
        var ui = Make("MinigameUI");
        var score = Add<MinigamesScoreUI>(Make("Score", ui.transform), s => { s.ScoreText = Label(ui.transform, "ScoreText"); s.CoinText = Label(ui.transform, "CoinText"); });
        Add<MinigameCoinUI>(Make("Coins", ui.transform), c => c.Lerper = Add<Lerper>(c.gameObject));
        var gameOver = Add<MinigameGameOverUI>(Make("GameOver", ui.transform), g =>
        {
            g.WindowLerper = Add<Lerper>(g.gameObject);
            g.ScoreText = Label(ui.transform, "FinalScore"); g.HighScoreText = Label(ui.transform, "HighScore");
            g.EarnedCoinsText = Label(ui.transform, "Earned"); g.NewRecordMark = Make("NewRecord", ui.transform);
        });
        Add<GamePauser>(Make("Pauser", ui.transform));
        return (score, gameOver);
    }

    static void BuildJumpingPony()
    {
        var camera = MainCamera(new Vector3(0, 0, -10));
        MinigameUI();
        var player = Make("Player");
        // The JumpPerformer sits on the same Player object as the player script that uses it.
        var jumper = Add<JumpingPonyPlayer>(player, p => p.JumpPerformer = Add<JumpPerformer>(player));
        var platform = Host.Prefab("Platform");
        Add<SpriteRenderer>(platform);
        // The platform prefab gets its JumpingPonyPlatform inside the pool setter, and the pool
        // creates platforms from it.
        var pool = Add<ObjectPool>(Make("Platforms"), o => o.Prefab = Add<JumpingPonyPlatform>(platform));
        var controller = Make("Controller");
        Add<SoundSource>(controller);
        Add<JumpingPonyMinigameController>(controller, c =>
        {
            // Five platforms at start, spaced 2 apart in y, side offset 2, with a 10 s time limit.
            // Jobs.Minigame runs 11 s to pass that limit.
            c.PlatformPool = pool; c.Player = jumper; c.PlatformInitialAmount = 5; c.PlatformsAmountBeforeTimePickUp = 3;
            c.PlatformPositionDeltaY = 2; c.PlatformPositionX = 2; c.PlayerPlatformPositionOffset = new Vector2(0.5f, 1);
            c.PlayerJumpHeight = 1; c.PlayerJumpTime = 0.3f; c.GameTimer.TimeLimit = 10; c.ScoreRange = 2;
            // The follow camera is added to the main camera object and tracks the player.
            c.CameraScript = Add<FollowingSideCamera>(camera.gameObject, f => f.Target = player.transform);
            c.VictorySoundSource = controller.GetComponent<SoundSource>();
            // Two placeholder clips fill the victory sound bundle, played through the controller's
            // own SoundSource.
            c.VictorySoundBundle = Add<SoundBundle>(controller, b => b.Clips.AddRange(new[] { new AudioClip(), new AudioClip() }));
        });
        Activate();
        // The game over window is hidden only after activation, so its component has woken first.
        MinigameGameOverUI.Instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// Exposed so Jobs.Paint can reach the field built for the paint scene.
    /// </summary>
    public static Assets.Scripts.Games.PaintThePony.Fielding.FacesField Field { get; private set; }

    static void BuildPaint()
    {
        MainCamera(new Vector3(0, 0, -10));
        var splash = Host.Prefab("Splash");
        Add<SpriteRenderer>(splash);
        var pool = Add<ObjectPool>(Make("Splashes"), o => o.Prefab = Add<Splash>(splash));
        // The first pack has no horn and the second has one, so horn visibility shows which pack a
        // face wears.
        var first = new Assets.Scripts.Games.PaintThePony.FaceColorPack { BodyColor = new Color(1, 0.5f, 0.7f), HairColor = Color.white, EyesColor = Color.black };
        var second = new Assets.Scripts.Games.PaintThePony.FaceColorPack { BodyColor = new Color(0.5f, 0.7f, 1), HairColor = Color.black, EyesColor = Color.white, HornEnabled = true };
        // A 2×2 field using both packs and the splash pool.
        Field = new Assets.Scripts.Games.PaintThePony.Fielding.FacesField(2, 2, first, second, pool);
        var grid = Make("Faces");
        for (int r = 0; r < 2; r++)
            for (int c = 0; c < 2; c++)
            {
                var face = Make("Face" + r + c, grid.transform);
                // Faces are 2 apart: row r, column c sits at (2c, 2r), so face 1,0 is at 0,2.
                face.transform.position = new Vector3(c * 2, r * 2, 0);
                // Faces are added row by row, so index 3 is face 1,1, as Jobs.Paint assumes.
                Field.Faces.Add(Add<PaintingFace>(face, f =>
                {
                    // The setter runs at once inside Add, so r and c still hold this iteration's
                    // values even though the lambda captures loop variables.
                    f.RowIndex = r; f.ColumnIndex = c; f.Field = Field;
                    f.HairSprite = Add<SpriteRenderer>(Make("Hair", face.transform)); f.EyesSprite = Add<SpriteRenderer>(Make("Eyes", face.transform));
                    f.BodySprite = Add<SpriteRenderer>(face); f.HornSprite = Add<SpriteRenderer>(Make("Horn", face.transform));
                }));
            }
        Activate();
        // After waking, face 0,0 gets true and every other face false. The faces visibly start
        // split between the two packs.
        foreach (var face in Field.Faces) Field.ApplyColorPack(face, face.RowIndex == 0 && face.ColumnIndex == 0);
    }

    static void BuildMenu()
    {
        MainCamera(new Vector3(0, 0, -10));
        // The two layers run over the same span in opposite directions. Jobs.Background reads
        // their x after a fixed number of frames.
        Add<EndlessBackgroundLayer>(Make("Clouds"), l => { l.BeginX = -10; l.EndX = 10; });
        Add<EndlessBackgroundLayer>(Make("Hills"), l => { l.BeginX = 10; l.EndX = -10; });
        Activate();
    }
}
