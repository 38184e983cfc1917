// One test a job, each on fresh saved data, played as the example plays it.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Assets.Plugins.RichUnity.Save;
using Assets.Scripts.Coins;
using Assets.Scripts.Dragging;
using Assets.Scripts.Effects;
using Assets.Scripts.Games.JumpingPony;
using Assets.Scripts.Items;
using Assets.Scripts.Loot;
using Assets.Scripts.MainMenu;
using Assets.Scripts.Managers;
using Assets.Scripts.Save.Data;
using Assets.Scripts.UI.ItemsWindows;
using Assets.Scripts.UI.Minigames;
using Games.PaintThePony;
using Ponies;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class JobTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each Boot gets its own GUID-named folder under
    /// the temp path and starts from empty saved data.
    /// </summary>
    public JobTests()
    {
        Debug.Quiet = true;
        Game.Boot(Path.Combine(Path.GetTempPath(), "pony-test-" + Guid.NewGuid()));
        Console.SetOut(TextWriter.Null);
    }

    /// <summary>
    /// xUnit calls Dispose after each test, so Game.Quit ends every boot before the next test makes
    /// its own.
    /// </summary>
    public void Dispose() => Game.Quit();

    /// <summary>
    /// Takes the first match from FindObjectsOfType, which in this host lists only components on
    /// objects active in the hierarchy; it throws IndexOutOfRangeException when there is none.
    /// </summary>
    static T One<T>() where T : Object => Object.FindObjectsOfType<T>()[0];

    [Fact]
    public void DroppedInTheTopFifthTheItemGoesToTheInventory()
    {
        var ball = Jobs.Spawn("Ball", Vector3.zero);
        // On a screen 800 pixels high, y 780 lies above 640, the lower edge of the top fifth.
        Jobs.Drag(ball.GetComponent<Assets.Scripts.Dragging.DraggableItem>(), new Vector3(500, 780));
        Jobs.Release();
        // After Destroy the stub's == reports a destroyed object as equal to null, so this checks
        // that the ball left the room.
        Assert.True(ball == null);
        Assert.Equal(1, Jobs.Count("Ball"));
    }

    [Fact]
    public void BittenFoodDroppedInTheTopFifthStaysInTheRoom()
    {
        var apple = (Food)Jobs.Spawn("Apple", Vector3.zero);
        Jobs.GiveToPony(apple);
        // The host runs no physics, so trigger contacts happen only when a test sends the message,
        // here the apple leaving the pony's hitbox.
        apple.gameObject.SendMessage("OnTriggerExit2D", Jobs.PonyHitbox);
        Jobs.Drag(apple.GetComponent<Assets.Scripts.Dragging.DraggableItem>(), new Vector3(500, 780));
        Jobs.Release();
        // The apple is still alive and none went into the inventory: the drop in the top fifth was
        // refused for a bitten apple.
        Assert.True(apple != null);
        Assert.Equal(7, Jobs.Pony.ponyData.Satiety.CurrentValue);
        Assert.Equal(0, Jobs.Count("Apple"));
    }

    [Fact]
    public void AnItemHeldAtTheRightEdgePansTheCamera()
    {
        var ball = Jobs.Spawn("Ball", Vector3.zero);
        // x 990 of a 1000-pixel-wide screen holds the ball at the right edge, and one second of
        // frames gives the camera time to pan.
        Jobs.Drag(ball.GetComponent<DraggableItem>(), new Vector3(990, 400));
        Game.Run(1);
        Assert.True(Camera.main.transform.position.x > 0);
    }

    [Fact]
    public void AHeldPonyIsIdleUnderGravityAndIsRestoredWhenLetGo()
    {
        var draggable = Jobs.Pony.GetComponentInChildren<DraggablePony>();
        var body = draggable.GetComponent<Rigidbody2D>();
        Jobs.Drag(draggable, new Vector3(600, 500));
        // Gravity scale, pony state and game state are compared as one tuple, so a failure shows
        // all three values together.
        Assert.Equal((1f, PonyData.PonyState.Idle, GameStateManager.States.DragPony), (body.gravityScale, Jobs.Pony.ponyData.state, GameStateManager.Instance.State));
        Assert.Same(draggable, GrabPointer.Instance.DraggableObject);
        Jobs.Release();
        // One 0.02 s frame lets Update run after the release before the restored values are
        // checked.
        Host.Step(0.02f);
        Assert.Equal((0f, PonyData.PonyState.Normal, GameStateManager.States.Play), (body.gravityScale, Jobs.Pony.ponyData.state, GameStateManager.Instance.State));
    }

    [Fact]
    public void AnItemLetGoOverTheBinIsThrownAway()
    {
        var ball = Jobs.Spawn("Ball", new Vector3(-8, -3, 0));
        var bin = Jobs.Named("Bin");
        Jobs.Drag(ball.GetComponent<DraggableItem>(), Jobs.OnScreen(bin.transform.position));
        // The ball is dragged over the bin, and the trigger entry is sent by hand before the
        // release so the bin knows it holds the ball.
        ball.gameObject.SendMessage("OnTriggerEnter2D", bin.GetComponent<Collider2D>());
        Jobs.Release();
        Assert.True(ball == null);
        Assert.NotEmpty(bin.GetComponentInChildren<AudioSource>().Played);
    }

    [Fact]
    public void APotionSetsItsNeedAndIsGoneAfterThreeSips()
    {
        // Fun starts at 2 and two sips take it to 10 while the potion remains, then the third sip
        // destroys the potion and the pony stops sucking.
        Jobs.Pony.ponyData.Fun.CurrentValue = 2;
        var potion = Jobs.Spawn("FunPotion", Jobs.Pony.Position);
        Jobs.GiveToPony(potion);
        Jobs.Suck(potion, 2);
        Assert.Equal(10, Jobs.Pony.ponyData.Fun.CurrentValue);
        Assert.True(potion != null);
        Jobs.Suck(potion, 1);
        Assert.True(potion == null);
        Assert.False(Jobs.Pony.Sucking);
    }

    [Fact]
    public void TheMilkBottleFillsSatietyWhileThePonyCantBeDragged()
    {
        var milk = Jobs.Spawn("MilkBottle", Jobs.Pony.Position);
        Jobs.GiveToPony(milk);
        // Dragging is switched off as soon as the bottle is given, before any sucking.
        Assert.False(Jobs.Pony.DragEnabled);
        Jobs.Suck(milk, 3);
        Assert.Equal(10, Jobs.Pony.ponyData.Satiety.CurrentValue);
        Assert.True(milk == null);
    }

    [Fact]
    public void TheSyringeInjectedAtTheHeadRaisesHealth()
    {
        // Health starts at 3; the syringe starts 3 units right of the pony, is dragged onto its
        // head, and after 2.5 s health reads 5 and the syringe is gone.
        Jobs.Pony.ponyData.Health.CurrentValue = 3;
        var syringe = Jobs.Spawn("Syringe", Jobs.Pony.Position + new Vector3(3, 0, 0));
        Jobs.Drag(syringe.GetComponent<DraggableItem>(), Jobs.OnScreen(Jobs.Pony.body.Head.position));
        syringe.gameObject.SendMessage("OnTriggerEnter2D", Jobs.PonyHitbox);
        Game.Run(2.5f);
        Assert.Equal(5, Jobs.Pony.ponyData.Health.CurrentValue);
        Assert.True(syringe == null);
    }

    [Fact]
    public void TheShowerWashesASoapedPonyAndTurnsOff()
    {
        var shower = One<Shower>();
        shower.UseButton.gameObject.SendMessage("OnMouseDown");
        Assert.True(shower.WaterSource.WaterOn && shower.Collider.enabled);
        // Activating every bubble under the container soaps the pony, and hygiene drops to 2 so a
        // rise can be seen.
        foreach (Transform bubble in Jobs.Pony.BubbleContainer.transform) bubble.gameObject.SetActive(true);
        Jobs.Pony.ponyData.Hygiene.CurrentValue = 2;
        // One OnTriggerStay2D puts the pony under the water, and 18 s of frames follow for
        // washing.
        shower.Collider.gameObject.SendMessage("OnTriggerStay2D", Jobs.PonyHitbox);
        Game.Run(18);
        Assert.True(Jobs.Pony.ponyData.Hygiene.CurrentValue > 2);
        Assert.False(Jobs.Pony.BubbleContainer.IsSoaped);
        // The same button pressed a second time turns the water and the collider off.
        shower.UseButton.gameObject.SendMessage("OnMouseDown");
        Assert.False(shower.WaterSource.WaterOn || shower.Collider.enabled);
    }

    [Fact]
    public void FurnitureAndCoinsSurviveARestart()
    {
        // The sofa is moved into the inventory and its object destroyed; the destroy is deferred
        // until the next flush.
        var sofa = FurnitureManager.Instance.GetComponentsInChildren<FurniturePiece>().First(p => p.name.StartsWith("Sofa"));
        var movable = sofa.GetComponentInChildren<Assets.Scripts.Movables.MovableObject>();
        Inventory.Instance.AddFurnitureByData(movable.FurniturePieceData);
        FurnitureManager.Instance.Remove(movable);
        Object.Destroy(sofa.gameObject);
        MasterOfCoin.Instance.CoinValue.AddValue(7);
        // A saved piece with an empty name is put first in the home list; after the restart only
        // the lamp is built, so that entry makes no object.
        DataSaveManager.Instance.GetData<PPNGameData>().FurnitureData.FurniturePiecesDict[Game.Home].Insert(0, new FurnitureData.FurniturePieceData { Name = "" });
        Game.Restart();
        Assert.Equal(new[] { "Lamp(Clone)" }, FurnitureManager.Instance.GetComponentsInChildren<FurniturePiece>().Select(p => p.name));
        Assert.Equal(1, Jobs.Count("Sofa"));
        Assert.Equal(7, MasterOfCoin.Instance.CoinValue.CurrentValue);
    }

    [Fact]
    public void PlayItemsStayInPlaceAcrossARestartAndAnotherScene()
    {
        Jobs.Spawn("Ball", new Vector3(2, 1, 0));
        // A saved play item named "Gone" is inserted next to the ball; after the restart and both
        // scene loads, only one Ball is found among the play items.
        DataSaveManager.Instance.GetData<PPNGameData>().PlayItemsData.PlayItemsDict[Game.Home].Insert(0, new PlayItemsData.PlayItemData { Name = "Gone" });
        Game.Restart();
        PlayItemsManager.Instance.SceneNames.Add(Game.Jumping);
        SceneManager.LoadScene(Game.Jumping);
        Host.Step(0.02f);
        // Once the jumping scene is added to the manager's scene names and loaded, no play items
        // are present there.
        Assert.Empty(PlayItemsManager.Instance.GetComponentsInChildren<PlayItem>());
        SceneManager.LoadScene(Game.Home);
        Host.Step(0.02f);
        var ball = PlayItemsManager.Instance.GetComponentsInChildren<PlayItem>().Single(i => i.name.StartsWith("Ball"));
        // The ball keeps the (2, 1, 0) position it was spawned at through the restart, the other
        // scene and the way back home.
        Assert.Equal(new Vector3(2, 1, 0), ball.transform.position);
    }

    [Fact]
    public void AddingToTheInventoryCountsAndTheButtonOpensTheWindowOfTheState()
    {
        Inventory.Instance.AddObject("Apple", InventoryData.InventoryObjectTypes.Food);
        Host.Step(0.02f);
        Assert.Equal(1, Jobs.Count("Apple"));
        // The +1 label is shown after one frame and is hidden again after 2 s.
        Assert.Equal("+1", Inventory.Instance.ValueChangedLabel.text);
        Assert.True(Inventory.Instance.ValueChangedLabel.gameObject.activeSelf);
        Game.Run(2);
        Assert.False(Inventory.Instance.ValueChangedLabel.gameObject.activeSelf);
        Inventory.Instance.OpenInventoryButton.Click();
        Assert.Contains("Apple x1", PlayItemsWindow.Instance.Entries);
        // The same button opens the play items window in the default state, and in MoveEdit it
        // opens the furniture window, which has no entries.
        GameStateManager.Instance.State = GameStateManager.States.MoveEdit;
        Inventory.Instance.OpenInventoryButton.Click();
        Assert.Empty(FurnitureWindow.Instance.Entries);
    }

    [Fact]
    public void TheMinigameIsLostWhenTheTimeRunsOutAndKeepsItsHighScore()
    {
        SceneManager.LoadScene(Game.Jumping);
        Host.Step(0.02f);
        Jobs.Tap(true);
        Jobs.Tap(false);
        Jobs.Tap(true);
        // Three taps and 11 s of frames end the game by time, with a high score of 2 and 1 coin
        // earned.
        Game.Run(11);
        Assert.Equal("2", MinigameGameOverUI.Instance.HighScoreText.text);
        Assert.Equal(1, MasterOfCoin.Instance.CoinValue.CurrentValue);
        Game.Restart();
        // After the restart the saved minigame data under the key "Jumping Pony" still holds the
        // high score of 2.
        Assert.Equal(2, DataSaveManager.Instance.GetData<StableData>().MinigamesData.MinigamesDict["Jumping Pony"].HighScore);
    }

    [Fact]
    public void TheCameraFollowsTheJumpingPonyAndPlatformsBelowLeavePlay()
    {
        SceneManager.LoadScene(Game.Jumping);
        Host.Step(0.02f);
        var player = One<JumpingPonyPlayer>();
        for (int i = 0; i < 8; i++) Jobs.Tap(true);
        // 8 taps and then 1 s in 0.02 s frames, which is 50 frames; the camera's y must match the
        // player's when both are rounded to one decimal.
        Game.Run(1, 0.02f);
        Assert.Equal(player.transform.position.y, Camera.main.transform.position.y, 1);
        // Every platform still in play lies above y 0.
        Assert.True(Object.FindObjectsOfType<JumpingPonyPlatform>().Min(p => p.transform.position.y) > 0);
    }

    [Fact]
    public void AMinigameOpensByIndexAndTheMenuReopensAtHome()
    {
        // Index 1 opens the paint scene, and going home with the flag set opens the menu window
        // again.
        OpenMinigamesMenuUI.Instance.OpenMinigame(1);
        Host.Step(0.02f);
        Assert.Equal(Game.Paint, SceneManager.GetActiveScene().name);
        LocationChangeManager.Instance.BeginChangeLocation(Game.Home, true);
        Host.Step(0.02f);
        Assert.True(OpenMinigamesMenuUI.Instance.MenuWindow.activeSelf);
    }

    [Fact]
    public void PaintedFacesTakeThePackColourAndTheFieldIsFulfilledWhenAllMatch()
    {
        SceneManager.LoadScene(Game.Paint);
        Host.Step(0.02f);
        var fulfilled = false;
        // The listener records the fulfilment; it must stay false until the last face, other than
        // the first, takes the first face's colour.
        Game.Field.OnFulfilled.AddListener(() => fulfilled = true);
        var colour = Game.Field.Faces[0].BodySprite.color;
        foreach (var face in Game.Field.Faces.Skip(1))
        {
            Assert.False(fulfilled);
            face.gameObject.SendMessage("OnMouseDown");
            Assert.Equal(colour, face.BodySprite.color);
            // Each click also leaves a Splash, and the newest one is tinted with the same colour.
            Assert.Equal(colour, Object.FindObjectsOfType<Splash>().Last().GetComponent<SpriteRenderer>().color);
        }
        Assert.True(fulfilled);
    }

    [Fact]
    public void TheLootBoxCountsDownFromTheNetworkTimeAndNeedsTheNetwork()
    {
        var box = LootBoxManager.Instance;
        Assert.True(box.LootBoxCanBeOpened);
        var loot = box.OpenLootBox(new Assets.Scripts.Loot.LootBoxes.WinterLootBox());
        Assert.True(loot.Item != null || loot.Amount >= 100);
        // After opening, the countdown reads "03:00:01".
        Assert.Equal("03:00:01", box.LootBoxRemainingTimeHHMMSS);
        var culture = CultureInfo.CurrentCulture;
        // The restart runs under German culture to check that saved values load there too; the
        // original culture is restored right after.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Game.Restart();
        CultureInfo.CurrentCulture = culture;
        box = LootBoxManager.Instance;
        Assert.True(box.Initialized);
        Application.internetReachability = NetworkReachability.NotReachable;
        // With no network, an OnApplicationPause(false) message leaves the box unable to be
        // opened.
        box.gameObject.SendMessage("OnApplicationPause", false);
        Assert.False(box.LootBoxCanBeOpened);
    }

    [Fact]
    public void NightCarriesAcrossARestart()
    {
        // A day time of 961 carries across the restart as night: the sky is hidden and the house
        // windows are shown.
        DayNightManager.Instance.DayTime = 961;
        Game.Restart();
        Assert.False(DayNightManager.Instance.Sky.activeSelf);
        Assert.True(DayNightManager.Instance.HouseWindows.activeSelf);
    }

    [Fact]
    public void FirstLaunchRubiesAreGivenOnce()
    {
        // The first launch gives 50 rubies, and a restart with the same data adds none.
        Assert.Equal(50, MasterOfCoin.Instance.RubyValue.CurrentValue);
        Game.Restart();
        Assert.Equal(50, MasterOfCoin.Instance.RubyValue.CurrentValue);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        // Each Escape press is read in the next frame, first pausing with timeScale 0 and then
        // resuming with 1.
        Input.PressKey(KeyCode.Escape);
        Host.Step(0.02f);
        Assert.Equal(0, Time.timeScale);
        Input.PressKey(KeyCode.Escape);
        Host.Step(0.02f);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ZoomStopsAtItsLimitsAndDistanceZoomGoesToTheNearestRoom()
    {
        var zoomer = CameraZoomer.Instance;
        // From 2 one press down gives 1; from 0 three presses up stop at 2; two presses down
        // return to 0.
        zoomer.SetZoom(2);
        zoomer.ZoomDownButton.Click();
        Assert.Equal(1, zoomer.ZoomIndex);
        zoomer.SetZoom(0);
        for (int i = 0; i < 3; i++) zoomer.ZoomUpButton.Click();
        Assert.Equal(2, zoomer.ZoomIndex);
        zoomer.ZoomDownButton.Click();
        zoomer.ZoomDownButton.Click();
        // With the camera moved to x 27, one more press down from index 0 enters DistanceZoom, and
        // the camera ends at (20, 2, -30).
        Camera.main.GetComponent<Assets.Plugins.RichUnity.Cameras.SmoothPanningCamera>().MoveTo(new Vector3(27, 0, -10));
        Game.Run(1);
        zoomer.ZoomDownButton.Click();
        Game.Run(1);
        Assert.Equal(GameStateManager.States.DistanceZoom, GameStateManager.Instance.State);
        Assert.Equal(new Vector3(20, 2, -30), Camera.main.transform.position);
    }

    [Fact]
    public void StinkEmitsOnlyAboveZero()
    {
        var stink = Jobs.Pony.GetComponentInChildren<Stink>();
        stink.Lerp = 0.5f;
        // Lerp 0.5 sets the emission rate to 10.5, and Lerp 0 stops the particles.
        Assert.Equal(10.5f, stink.GetComponent<ParticleSystem>().emission.rateOverTime.constantMax);
        stink.Lerp = 0;
        Assert.False(stink.GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void TheBackgroundLayerMovesAndWrapsToItsStart()
    {
        SceneManager.LoadScene(Game.Menu);
        var clouds = Jobs.Named("Clouds").transform;
        Game.Run(4, 0.02f);
        // After 200 frames of 0.02 s the clouds are at x 5; after 202 more frames they have
        // wrapped back to -9.98.
        Assert.Equal(5, clouds.position.x, 2);
        Game.Run(4.04f, 0.02f);
        Assert.Equal(-9.98f, clouds.position.x, 2);
    }

    [Fact]
    public void TheSteamAchievementIsStoredInDesktopMode()
    {
        // Booting again on the same data path with the desktop flag set stores one achievement and
        // leaves the Steam API running.
        Game.Boot(Game.DataPath, true);
        MySteamManager.Instance.OpenAchievement();
        Assert.Single(Steamworks.SteamUserStats.Achievements);
        Assert.True(Steamworks.SteamAPI.Running);
    }
}
