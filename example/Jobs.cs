// The jobs the game sets out to do, each played with scripted input through the game's own classes.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Cameras;
using Assets.Scripts.Coins;
using Assets.Scripts.Dragging;
using Assets.Scripts.Effects;
using Assets.Scripts.Games;
using Assets.Scripts.Games.JumpingPony;
using Assets.Scripts.Items;
using Assets.Scripts.Loot;
using Assets.Scripts.Loot.LootBoxes;
using Assets.Scripts.MainMenu;
using Assets.Scripts.Managers;
using Assets.Scripts.Movables;
using Assets.Scripts.Save.Data;
using Assets.Scripts.UI;
using Assets.Scripts.UI.ItemsWindows;
using Assets.Scripts.UI.Minigames;
using Games;
using Games.PaintThePony;
using Ponies;
using Assets.SimpleAndroidNotifications;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Jobs
{
    /// <summary>
    /// Maps each job name to the method that plays it. Each job runs on whatever state earlier
    /// steps and saves left behind.
    /// </summary>
    public static readonly Dictionary<string, Action> All = new Dictionary<string, Action>
    {
        ["drag"] = DragToInventory, ["pony"] = DragPony, ["bin"] = Bin, ["potions"] = Potions, ["milk"] = Milk,
        ["syringe"] = Syringe, ["shower"] = Shower, ["stink"] = StinkJob, ["furniture"] = Furniture, ["playitems"] = PlayItems,
        ["inventory"] = InventoryJob, ["minigame"] = Minigame, ["jumping"] = Jumping, ["menu"] = Menu, ["paint"] = Paint,
        ["lootbox"] = LootBoxJob, ["daynight"] = DayNight, ["pause"] = Pause, ["firstlaunch"] = FirstLaunch,
        ["zoom"] = Zoom, ["background"] = Background, ["steam"] = Steam,
    };

    static void Say(string line) => Console.WriteLine("  " + line);
    /// <summary>
    /// Finds the first active object with that name; First throws when there is none.
    /// </summary>
    public static GameObject Named(string name) => Host.Objects.First(g => g.name == name && g.activeInHierarchy);

    /// <summary>
    /// Always the first pony the manager holds.
    /// </summary>
    public static Pony Pony => PoniesManager.Instance.Ponies[0];
    public static Collider2D PonyHitbox => Pony.transform.Find("Hitbox").GetComponent<Collider2D>();
    /// <summary>
    /// Returns 0 for an item the inventory has never held, instead of throwing on the missing key.
    /// </summary>
    public static int Count(string name) => Inventory.Instance.InventoryData.ObjectsDict.TryGetValue(name, out var o) ? o.Count : 0;
    public static Vector3 OnScreen(Vector3 world) => Camera.main.WorldToScreenPoint(world);

    // Puts an item from the catalogue into the room, as taking it out of the inventory does.
    public static PlayItem Spawn(string name, Vector3 position)
    {
        // The prefab is looked up by name among the item descriptions, and an unknown name throws.
        // The copy is registered with the manager, then one step lets it start.
        var prefab = PlayItemsManager.Instance.ItemDescriptions.First(d => d.name == name);
        var item = Object.Instantiate(prefab, PlayItemsManager.Instance.transform).GetComponent<PlayItem>();
        item.transform.position = position;
        PlayItemsManager.Instance.AddPlayItem(item);
        Host.Step(0.02f);
        return item;
    }

    // Presses on the object, moves the pointer to the screen point and lets the spring joint carry it there.
    public static void Drag(DraggableObject draggable, Vector3 screen)
    {
        // The pointer is first placed over the object itself, so the press lands on it before the
        // pointer moves to the target point.
        Input.SetMouse(OnScreen(draggable.transform.position), true);
        draggable.gameObject.SendMessage("OnMouseDown");
        Host.Step(0.02f);
        Input.SetMouse(screen, true);
        Host.Step(0.02f);
        // For draggable items, the object is put straight at its drag target so the next step
        // starts there instead of waiting to be pulled. Other draggables, such as the pony, are
        // left to their own movement.
        if (draggable is DraggableItem && draggable.CanDrag) draggable.transform.position = (Vector3)draggable.Target;
        Host.Step(0.02f);
    }

    public static void Release()
    {
        // Lets go where the pointer already is, so the drop point is the last drag point.
        Input.SetMouse(Input.mousePosition, false);
        Host.Step(0.02f);
    }

    // Drags the item onto the pony and lets go there.
    public static void GiveToPony(PlayItem item)
    {
        var draggable = item.GetComponent<DraggableItem>();
        Drag(draggable, OnScreen(Pony.Position));
        // Trigger entry with the pony's hitbox is sent by hand between drag and release, so the
        // item counts as being over the pony when let go.
        item.gameObject.SendMessage("OnTriggerEnter2D", PonyHitbox);
        Release();
    }

    static void DragToInventory()
    {
        var ball = Spawn("Ball", Vector3.zero);
        // Screen point 500,780 is the drop spot this job's messages call the top fifth. There, a
        // fresh ball goes into the inventory.
        Drag(ball.GetComponent<DraggableItem>(), new Vector3(500, 780));
        Say($"ball held at y {ball.transform.position.y:0.0}, to-inventory zone shown: {ToInventoryUI.Instance.gameObject.activeSelf}");
        var before = Count("Ball");
        Release();
        Say($"released in the top fifth: ball gone {ball == null}, balls in inventory {before} -> {Count("Ball")}");
        var apple = (Food)Spawn("Apple", Vector3.zero);
        GiveToPony(apple);
        Say($"apple bitten: full {apple.IsFull}, satiety {Pony.ponyData.Satiety.CurrentValue}");
        // The apple is first told it has left the pony, so the next drop is judged on position
        // alone.
        apple.gameObject.SendMessage("OnTriggerExit2D", PonyHitbox);
        Drag(apple.GetComponent<DraggableItem>(), new Vector3(500, 780));
        Release();
        Say($"bitten apple dropped in the top fifth stays in the room: {apple != null}");
        var x = Camera.main.transform.position.x;
        // The apple is held at screen x 990 for a second, and the output compares camera x before
        // and after.
        Drag(apple.GetComponent<DraggableItem>(), new Vector3(990, 400));
        Game.Run(1);
        Release();
        Say($"dragged to the right edge: camera x {x:0.0} -> {Camera.main.transform.position.x:0.0}");
    }

    static void DragPony()
    {
        var draggable = Pony.GetComponentInChildren<DraggablePony>();
        var body = draggable.GetComponent<Rigidbody2D>();
        Say($"flying pony: gravity {body.gravityScale}, state {Pony.ponyData.state}");
        Drag(draggable, new Vector3(600, 500));
        Say($"held: gravity {body.gravityScale}, state {Pony.ponyData.state}, game state {GameStateManager.Instance.State}, grabbed {GrabPointer.Instance.DraggableObject == draggable}");
        Release();
        // An extra step after release gives the pony time to settle before its state is read.
        Host.Step(0.02f);
        Say($"released: gravity {body.gravityScale}, state {Pony.ponyData.state}, game state {GameStateManager.Instance.State}");
    }

    static void Bin()
    {
        var ball = Spawn("Ball", new Vector3(-8, -3, 0));
        var bin = Named("Bin");
        var draggable = ball.GetComponent<DraggableItem>();
        Drag(draggable, OnScreen(bin.transform.position));
        ball.gameObject.SendMessage("OnTriggerEnter2D", bin.GetComponent<Collider2D>());
        Say($"over the bin: outline shown {bin.transform.Find("ItemOutline").gameObject.activeSelf}");
        Release();
        Say($"released: ball gone {ball == null}, bin sound played {bin.GetComponentInChildren<AudioSource>().Played.Count > 0}");
    }

    // Lets the pony suck the item: each second a sip, each sip's animation ending with its event.
    public static void Suck(PlayItem item, int sips)
    {
        // Stops early once the item is destroyed; the null check uses Unity's destroyed-object
        // test. Each sip runs Run(1.05f), which is eleven 0.1 s steps, then ends the animation by
        // hand.
        for (int i = 0; i < sips && item != null; i++)
        {
            Game.Run(1.05f);
            if (item != null) item.gameObject.SendMessage("EndOfAnimation");
            Host.Flush();
        }
    }

    static void Potions()
    {
        var data = Pony.ponyData;
        var needs = new[] { data.Health, data.Hygiene, data.Fun, data.Rest, data.Satiety, data.Toilet };
        // Index i of Game.Potions pairs with needs[i]. Each need is dropped to 2 before its
        // potion, so the printed rise belongs to that potion alone.
        for (int i = 0; i < Game.Potions.Length; i++)
        {
            needs[i].CurrentValue = 2;
            var potion = Spawn(Game.Potions[i].Name, Pony.Position);
            GiveToPony(potion);
            Suck(potion, 3);
            Say($"{Game.Potions[i].Name}: need 2 -> {needs[i].CurrentValue}, potion gone after three sips {potion == null}, pony sucking {Pony.Sucking}");
        }
    }

    static void Milk()
    {
        var before = Pony.ponyData.Satiety.CurrentValue;
        var milk = Spawn("MilkBottle", Pony.Position);
        GiveToPony(milk);
        Say($"sucking: {Pony.Sucking}, bottle drag {milk.GetComponent<DraggableItem>().CanDrag}");
        Suck(milk, 3);
        Say($"after three sips: satiety {before} -> {Pony.ponyData.Satiety.CurrentValue}, bottle gone {milk == null}, pony can be dragged {Pony.DragEnabled}");
    }

    static void Syringe()
    {
        Pony.ponyData.Health.CurrentValue = 3;
        // The syringe starts 3 units to the right of the pony, so the drag toward the head turns
        // it. Its rotation is printed.
        var syringe = Spawn("Syringe", Pony.Position + new Vector3(3, 0, 0));
        var draggable = syringe.GetComponent<DraggableItem>();
        Drag(draggable, OnScreen(Pony.body.Head.position));
        Say($"aimed at the head: rotation z {syringe.transform.eulerAngles.z:0}");
        syringe.gameObject.SendMessage("OnTriggerEnter2D", PonyHitbox);
        // 2.5 s of steps lets the injection play out while the syringe is still held. Release
        // comes only after the readout.
        Game.Run(2.5f);
        Say($"injected: health 3 -> {Pony.ponyData.Health.CurrentValue}, syringe gone {syringe == null}, drag ended {GrabPointer.Instance.DraggableObject == null}");
        Release();
    }

    static void Shower()
    {
        var shower = Object.FindObjectsOfType<Assets.Scripts.Items.Shower>()[0];
        // Pressing the button the first time turns water and wash area on; the second press near
        // the end turns them off.
        shower.UseButton.gameObject.SendMessage("OnMouseDown");
        Say($"button: water on {shower.WaterSource.WaterOn}, wash area on {shower.Collider.enabled}");
        foreach (Transform bubble in Pony.BubbleContainer.transform) bubble.gameObject.SetActive(true);
        Pony.ponyData.Hygiene.CurrentValue = 2;
        // A single stay message marks the pony as under the water for the following 3 s and 15 s
        // runs.
        shower.Collider.gameObject.SendMessage("OnTriggerStay2D", PonyHitbox);
        Game.Run(3);
        Say($"soaped pony 3 s under water: hygiene 2 -> {Pony.ponyData.Hygiene.CurrentValue}, still soaped {Pony.BubbleContainer.IsSoaped}");
        Game.Run(15);
        Say($"after 18 s: hygiene {Pony.ponyData.Hygiene.CurrentValue}, soaped {Pony.BubbleContainer.IsSoaped}");
        shower.Collider.gameObject.SendMessage("OnTriggerExit2D", PonyHitbox);
        shower.UseButton.gameObject.SendMessage("OnMouseDown");
        Say($"button again: water on {shower.WaterSource.WaterOn}, wash area on {shower.Collider.enabled}");
    }

    static void StinkJob()
    {
        var stink = Pony.GetComponentInChildren<Stink>();
        var effect = stink.GetComponent<ParticleSystem>();
        // Lerp is set straight and the particle system on the same object is read back. The rate
        // range 1 to 20 was set in BuildPony.
        stink.Lerp = 0.5f;
        Say($"lerp 0.5: emitting {effect.isPlaying}, rate {effect.emission.rateOverTime.constantMax}");
        stink.Lerp = 1f;
        Say($"lerp 1: rate {effect.emission.rateOverTime.constantMax}");
        stink.Lerp = 0f;
        Say($"lerp 0: emitting {effect.isPlaying}");
    }

    /// <summary>
    /// Lists components as name at x,y, cutting each name at its first space or parenthesis so
    /// clone suffixes drop: Sofa(Clone) becomes Sofa.
    /// </summary>
    static string Room<T>(Transform parent) where T : Component =>
        string.Join(", ", parent.GetComponentsInChildren<T>().Select(c => $"{c.name.Split(' ', '(')[0]} at {c.transform.position.x:0.#},{c.transform.position.y:0.#}"));

    /// <summary>
    /// Toggles between runs: a sofa in the room is moved to the inventory, otherwise one is taken
    /// out, flipped and placed at x -3. The restart then shows what the save kept.
    /// </summary>
    static void Furniture()
    {
        var manager = FurnitureManager.Instance;
        Say($"room: {Room<FurniturePiece>(manager.transform)}; sofas in inventory {Count("Sofa")}");
        var sofa = manager.GetComponentsInChildren<FurniturePiece>().FirstOrDefault(p => p.name.StartsWith("Sofa"));
        if (sofa != null)
        {
            var movable = sofa.GetComponentInChildren<MovableObject>();
            Inventory.Instance.AddFurnitureByData(movable.FurniturePieceData);
            manager.Remove(movable);
            Object.Destroy(sofa.gameObject);
            Say("sofa put into the inventory");
        }
        else
        {
            Inventory.Instance.RemoveObject("Sofa");
            var piece = Object.Instantiate(manager.FurniturePieces.Find(p => p.name == "Sofa"), manager.transform);
            piece.transform.localPosition = new Vector3(-3, 0, 0);
            piece.GetComponentInChildren<MovableObject>().FlipX = true;
            manager.AddFurniturePiece(piece);
            Say("sofa taken out of the inventory, flipped, at -3");
        }
        Game.Restart();
        // FlipX lives on the Sprite child, so the parent's name identifies which piece is flipped.
        var flipped = FurnitureManager.Instance.GetComponentsInChildren<MovableObject>().Where(m => m.FlipX).Select(m => m.transform.parent.name.Split('(')[0]);
        Say($"after a restart: {Room<FurniturePiece>(FurnitureManager.Instance.transform)}; flipped: {string.Join(", ", flipped)}; sofas in inventory {Count("Sofa")}");
    }

    static void PlayItems()
    {
        Spawn("Ball", new Vector3(2, 1, 0));
        Say($"room: {Room<PlayItem>(PlayItemsManager.Instance.transform)}");
        Game.Restart();
        Say($"after a restart: {Room<PlayItem>(PlayItemsManager.Instance.transform)}");
        // Leaving for the minigame and coming back checks that play items return with the home
        // scene.
        SceneManager.LoadScene(Game.Jumping);
        SceneManager.LoadScene(Game.Home);
        Host.Step(0.02f);
        Say($"back home from another room: {Room<PlayItem>(PlayItemsManager.Instance.transform)}");
    }

    static void InventoryJob()
    {
        var apples = Count("Apple");
        Inventory.Instance.AddObject("Apple", InventoryData.InventoryObjectTypes.Food);
        // The potion is added through its description, unlike the apple, which is added by name
        // and type.
        Inventory.Instance.AddObject(PlayItemsManager.Instance.ItemDescriptions.First(d => d.name == "HealthPotion"));
        Host.Step(0.02f);
        var label = Inventory.Instance.ValueChangedLabel;
        Say($"apples {apples} -> {Count("Apple")}, '{label.text}' popup shown {label.gameObject.activeSelf}");
        Game.Run(2);
        Say($"popup after 2 s shown {label.gameObject.activeSelf}");
        // With the default state the button opens the play items window. After switching to
        // MoveEdit, the same button opens the furniture window.
        Inventory.Instance.OpenInventoryButton.Click();
        Say($"inventory button: play items window {string.Join(", ", PlayItemsWindow.Instance.Entries)}");
        GameStateManager.Instance.State = GameStateManager.States.MoveEdit;
        Inventory.Instance.OpenInventoryButton.Click();
        Say($"in move edit: furniture window [{string.Join(", ", FurnitureWindow.Instance.Entries)}]");
    }

    // Taps the side of the screen where the next platform is (or the other side when missing).
    public static void Tap(bool hit)
    {
        var player = Object.FindObjectsOfType<JumpingPonyPlayer>()[0];
        // The next platform is the lowest one above the player; First throws when none is above.
        var next = Object.FindObjectsOfType<JumpingPonyPlatform>().Where(p => p.transform.position.y > player.transform.position.y)
            .OrderBy(p => p.transform.position.y).First();
        // A tap at x 900 is the right side and 100 the left. With hit true the tap matches the
        // platform's side, with hit false it is the opposite, so next.Right true and hit false
        // taps at 100.
        Input.SetMouse(new Vector3(next.Right == hit ? 900 : 100, 400), true);
        Host.Step(0.02f);
        Input.SetMouse(Input.mousePosition, false);
        // 0.4 s in 0.02 slices is twenty steps, longer than the 0.3 s jump time set in
        // BuildJumpingPony.
        Game.Run(0.4f, 0.02f);
    }

    static void Minigame()
    {
        var coins = MasterOfCoin.Instance.CoinValue.CurrentValue;
        SceneManager.LoadScene(Game.Jumping);
        Host.Step(0.02f);
        var controller = Object.FindObjectsOfType<JumpingPonyMinigameController>()[0];
        // i != 2 makes the third of five taps a miss.
        for (int i = 0; i < 5; i++) Tap(i != 2);
        var ui = MinigamesScoreUI.Instance;
        Say($"five jumps, one missed: score {ui.ScoreText.text}, coins {ui.CoinText.text}, state {controller.State}");
        // Eleven seconds outruns the 10 s time limit, so the game must be over when read.
        Game.Run(11);
        var over = MinigameGameOverUI.Instance;
        Say($"time out: state {controller.State}, game over: score {over.ScoreText.text}, high score {over.HighScoreText.text}, new record {over.NewRecordMark.activeSelf}, earned {over.EarnedCoinsText.text}");
        Say($"coins {coins} -> {MasterOfCoin.Instance.CoinValue.CurrentValue}");
        Game.Restart();
        // The high score is looked up under the descriptor title Jumping Pony given in Boot.
        Say($"after a restart: coins {MasterOfCoin.Instance.CoinValue.CurrentValue}, high score {DataSaveManager().GetData<StableData>().MinigamesData.MinigamesDict["Jumping Pony"].HighScore}");
    }

    static Assets.Plugins.RichUnity.Save.DataSaveManager DataSaveManager() => Assets.Plugins.RichUnity.Save.DataSaveManager.Instance;

    static void Jumping()
    {
        SceneManager.LoadScene(Game.Jumping);
        Host.Step(0.02f);
        var controller = Object.FindObjectsOfType<JumpingPonyMinigameController>()[0];
        var player = Object.FindObjectsOfType<JumpingPonyPlayer>()[0];
        // Eight hits in a row let the controller add platforms and the camera follow. Both are
        // printed after a further second.
        for (int i = 0; i < 8; i++) Tap(true);
        Game.Run(1, 0.02f);
        var platforms = Object.FindObjectsOfType<JumpingPonyPlatform>();
        Say($"eight jumps: score {controller.Score.CurrentValue}, pony at y {player.transform.position.y:0.#}, camera at y {Camera.main.transform.position.y:0.#}");
        Say($"platforms in play {platforms.Length} (lowest at y {platforms.Min(p => p.transform.position.y):0.#}), time left {controller.GameTimer.RemainingTime:0.#} s");
        Game.Run(10);
        Say($"time ran out: state {controller.State}");
    }

    static void Menu()
    {
        OpenMinigamesMenuUI.Instance.OpenMinigamesMenu();
        // Index 1 is Paint the Pony, by the descriptor order in Boot.
        OpenMinigamesMenuUI.Instance.OpenMinigame(1);
        Host.Step(0.02f);
        Say($"minigame 1 opened: scene {SceneManager.GetActiveScene().name}");
        LocationChangeManager.Instance.BeginChangeLocation(Game.Home, true);
        Host.Step(0.02f);
        Say($"back home: scene {SceneManager.GetActiveScene().name}, minigames menu open {OpenMinigamesMenuUI.Instance.MenuWindow.activeSelf}");
    }

    static void Paint()
    {
        SceneManager.LoadScene(Game.Paint);
        Host.Step(0.02f);
        var fulfilled = false;
        // The listener is attached after the scene loads, since Game.Field is replaced each time
        // the paint scene is built.
        Game.Field.OnFulfilled.AddListener(() => fulfilled = true);
        var first = Game.Field.Faces[0];
        Say($"face 0,0 body {first.BodySprite.color}, horn {first.HornSprite.gameObject.activeSelf}; face 1,1 body {Game.Field.Faces[3].BodySprite.color}");
        // Face 0,0 is skipped: it already wears the first pack, and the others are clicked in row
        // order.
        foreach (var face in Game.Field.Faces.Skip(1))
        {
            face.gameObject.SendMessage("OnMouseDown");
            // The newest splash is taken as the one this click produced.
            var splash = Object.FindObjectsOfType<Splash>().Last();
            Say($"face {face.RowIndex},{face.ColumnIndex} clicked: body {face.BodySprite.color}, horn {face.HornSprite.gameObject.activeSelf}, splash {splash.GetComponent<SpriteRenderer>().color}, fulfilled {fulfilled}");
        }
    }

    static void LootBoxJob()
    {
        var box = LootBoxManager.Instance;
        Say($"network time read: {box.Initialized}, can be opened {box.LootBoxCanBeOpened}, countdown {box.LootBoxRemainingTimeHHMMSS}");
        var wait = TimeSpan.Zero;
        if (!box.LootBoxCanBeOpened)
        {
            // When the box is still locked, the clock is moved past the remaining time by one
            // second. The unpause message makes the manager read network time again.
            wait = TimeSpan.FromSeconds(box.LootBoxRemainingTime + 1);
            Game.Daytime.Clock = () => DateTime.UtcNow + wait;
            box.gameObject.SendMessage("OnApplicationPause", false);
            Say($"clock moved on {wait:hh\\:mm\\:ss}: can be opened {box.LootBoxCanBeOpened}");
        }
        var loot = box.OpenLootBox(new WinterLootBox());
        if (loot.Item != null) Inventory.Instance.AddObject(loot.Item);
        else MasterOfCoin.Instance.CoinValue.AddValue(loot.Amount);
        Say(loot.Item != null ? $"opened: {loot.Item.name} (now {Count(loot.Item.name)} in inventory)" : $"opened: {loot.Amount} coins");
        var note = NotificationManager.Scheduled.Last();
        Say($"countdown {box.LootBoxRemainingTimeHHMMSS}, notification #{note.Id} '{note.Title}: {note.Message}' in {note.Delay:hh\\:mm\\:ss}");
        Game.Run(5);
        Say($"5 s later: countdown {box.LootBoxRemainingTimeHHMMSS}");
        // The clock keeps the skipped time plus the 5 s just run, so after the restart the
        // countdown carries on from where it was.
        Game.Daytime.Clock = () => DateTime.UtcNow + wait + TimeSpan.FromSeconds(5);
        Game.Restart();
        Say($"after a restart: countdown {LootBoxManager.Instance.LootBoxRemainingTimeHHMMSS}");
        // With the network unreachable, the unpause message shows how the manager reacts when time
        // can't be read.
        Application.internetReachability = NetworkReachability.NotReachable;
        LootBoxManager.Instance.gameObject.SendMessage("OnApplicationPause", false);
        Say($"no network: time read {LootBoxManager.Instance.Initialized}, can be opened {LootBoxManager.Instance.LootBoxCanBeOpened}");
        // The daytime server goes back to real time so later jobs see no skipped time.
        Game.Daytime.Clock = () => DateTime.UtcNow;
    }

    static string Sky(DayNightManager d) =>
        $"day time {d.DayTime:0}, sky {d.Sky.activeSelf}, lit windows {d.HouseWindows.activeSelf}, night filter {Camera.main.GetComponentInChildren<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled}";

    static void DayNight()
    {
        var manager = DayNightManager.Instance;
        // Day time is set to 958 and read after 1 s and after 3 s in total.
        manager.DayTime = 958;
        Game.Run(1);
        Say(Sky(manager));
        Game.Run(2);
        Say(Sky(manager));
        Game.Restart();
        Say("after a restart: " + Sky(DayNightManager.Instance));
        // Day time 1199.5 plus one second of steps shows how the manager handles a value past its
        // end.
        DayNightManager.Instance.DayTime = 1199.5f;
        Game.Run(1);
        Say("past the end of the cycle: " + Sky(DayNightManager.Instance));
    }

    static void Pause()
    {
        Say($"time scale {Time.timeScale}");
        // Escape is pressed twice to switch pause on and off, then the application pause message
        // is tried on its own.
        Input.PressKey(KeyCode.Escape);
        Host.Step(0.02f);
        Say($"Escape: time scale {Time.timeScale}, paused {GamePauser.Instance.Paused}");
        Input.PressKey(KeyCode.Escape);
        Host.Step(0.02f);
        Say($"Escape again: time scale {Time.timeScale}, paused {GamePauser.Instance.Paused}");
        Host.Broadcast("OnApplicationPause", true);
        Say($"application paused: time scale {Time.timeScale}, paused {GamePauser.Instance.Paused}");
        // Resume at the end leaves the game unpaused for any job run after this one.
        GamePauser.Instance.Resume();
    }

    static void FirstLaunch()
    {
        var data = DataSaveManager().GetData<StableData>();
        Say($"rubies {MasterOfCoin.Instance.RubyValue.CurrentValue}, first launch done {data.FirstLaunchOccured}");
        Game.Restart();
        Say($"after a restart: rubies {MasterOfCoin.Instance.RubyValue.CurrentValue}");
    }

    /// <summary>
    /// Runs 1 s before reading, so smooth camera moves have had time to act on the printed
    /// position.
    /// </summary>
    static string CameraAt() { Game.Run(1); var p = Camera.main.transform.position; return $"camera {p.x:0.#},{p.y:0.#},{p.z:0.#}"; }

    static void Zoom()
    {
        var zoomer = CameraZoomer.Instance;
        Say($"{CameraAt()}, zoom {zoomer.ZoomIndex}");
        // Up twice reaches the last of the two zoom steps. The third up press then tests going
        // past it before zooming back down.
        zoomer.ZoomUpButton.Click();
        zoomer.ZoomUpButton.Click();
        Say($"zoom up twice: {CameraAt()}, zoom {zoomer.ZoomIndex}, up button {zoomer.ZoomUpButton.interactable}");
        zoomer.ZoomUpButton.Click();
        zoomer.ZoomDownButton.Click();
        zoomer.ZoomDownButton.Click();
        Say($"zoom down twice: {CameraAt()}, zoom {zoomer.ZoomIndex}");
        // After panning to x 27, zooming down uses distance zoom. SwipeCamera position and game
        // state are printed with it.
        Camera.main.GetComponent<Assets.Plugins.RichUnity.Cameras.SmoothPanningCamera>().MoveTo(new Vector3(27, 0, -10));
        Say($"panned: {CameraAt()}");
        zoomer.ZoomDownButton.Click();
        var swipe = Camera.main.GetComponent<SwipeCamera>();
        Say($"distance zoom down: {CameraAt()}, position {swipe.CurrentPositionIndex} of {swipe.Positions.Length}, state {GameStateManager.Instance.State}, up button {zoomer.ZoomUpButton.interactable}");
        zoomer.ZoomUpButton.Click();
        Say($"distance zoom up: {CameraAt()}, state {GameStateManager.Instance.State}");
    }

    static void Background()
    {
        SceneManager.LoadScene(Game.Menu);
        var clouds = Named("Clouds").transform;
        var hills = Named("Hills").transform;
        // 4 s in 0.02 slices is 200 steps, and the next 4.04 s adds 202, for 402 frames in all as
        // printed.
        Game.Run(4, 0.02f);
        Say($"200 frames: clouds x {clouds.position.x:0.##}, hills x {hills.position.x:0.##}");
        Game.Run(4.04f, 0.02f);
        Say($"402 frames: clouds x {clouds.position.x:0.##} (wrapped to BeginX), hills x {hills.position.x:0.##}");
    }

    static void Steam()
    {
        var steam = MySteamManager.Instance;
        Say($"desktop mode {DesktopManager.Instance.DesktopModeOn}, Steam running {SteamAPI.Running}, initialised {steam.Initialized}");
        // After the achievement is opened, the recorded achievements and the store count are
        // printed.
        steam.OpenAchievement();
        Say($"achievements {string.Join(", ", SteamUserStats.Achievements)}, stats stored {SteamUserStats.StoreCount}");
        // DestroyImmediate removes the manager at once, so the running flag can be read on the
        // next line.
        Object.DestroyImmediate(steam.gameObject);
        Say($"destroyed: Steam running {SteamAPI.Running}");
    }
}
