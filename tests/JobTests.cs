// One test a job, each on fresh saved data, played as the example plays it.
using System;
using System.IO;
using System.Linq;
using Assets.Plugins.RichUnity.Save;
using Assets.Scripts.Coins;
using Assets.Scripts.Effects;
using Assets.Scripts.Games.JumpingPony;
using Assets.Scripts.Items;
using Assets.Scripts.Loot;
using Assets.Scripts.MainMenu;
using Assets.Scripts.Managers;
using Assets.Scripts.Save.Data;
using Assets.Scripts.UI.Minigames;
using Ponies;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class JobTests : IDisposable
{
    public JobTests()
    {
        Debug.Quiet = true;
        Game.Boot(Path.Combine(Path.GetTempPath(), "pony-test-" + Guid.NewGuid()));
        Console.SetOut(TextWriter.Null);
    }

    public void Dispose() => Game.Quit();

    static T One<T>() where T : Object => Object.FindObjectsOfType<T>()[0];

    [Fact]
    public void DroppedInTheTopFifthTheItemGoesToTheInventory()
    {
        var ball = Jobs.Spawn("Ball", Vector3.zero);
        Jobs.Drag(ball.GetComponent<Assets.Scripts.Dragging.DraggableItem>(), new Vector3(500, 780));
        Jobs.Release();
        Assert.True(ball == null);
        Assert.Equal(1, Jobs.Count("Ball"));
    }

    [Fact]
    public void BittenFoodDroppedInTheTopFifthStaysInTheRoom()
    {
        var apple = (Food)Jobs.Spawn("Apple", Vector3.zero);
        Jobs.GiveToPony(apple);
        apple.gameObject.SendMessage("OnTriggerExit2D", Jobs.Pony.transform.Find("Hitbox").GetComponent<Collider2D>());
        Jobs.Drag(apple.GetComponent<Assets.Scripts.Dragging.DraggableItem>(), new Vector3(500, 780));
        Jobs.Release();
        Assert.True(apple != null);
        Assert.Equal(7, Jobs.Pony.ponyData.Satiety.CurrentValue);
        Assert.Equal(0, Jobs.Count("Apple"));
    }

    [Fact]
    public void EveryJobRunsToItsEnd()
    {
        foreach (var job in Jobs.All.Where(j => j.Key != "steam"))
        {
            Game.Boot(Game.DataPath);
            job.Value();
        }
    }

    [Fact]
    public void APotionSetsItsNeedAndIsGoneAfterThreeSips()
    {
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
    public void FurnitureAndCoinsSurviveARestart()
    {
        var sofa = FurnitureManager.Instance.GetComponentsInChildren<FurniturePiece>().First(p => p.name.StartsWith("Sofa"));
        var movable = sofa.GetComponentInChildren<Assets.Scripts.Movables.MovableObject>();
        Inventory.Instance.AddFurnitureByData(movable.FurniturePieceData);
        FurnitureManager.Instance.Remove(movable);
        Object.Destroy(sofa.gameObject);
        MasterOfCoin.Instance.CoinValue.AddValue(7);
        Game.Restart();
        Assert.Equal(new[] { "Lamp(Clone)" }, FurnitureManager.Instance.GetComponentsInChildren<FurniturePiece>().Select(p => p.name));
        Assert.Equal(1, Jobs.Count("Sofa"));
        Assert.Equal(7, MasterOfCoin.Instance.CoinValue.CurrentValue);
        Assert.Equal(50, MasterOfCoin.Instance.RubyValue.CurrentValue);
    }

    [Fact]
    public void TheMinigameIsLostWhenTheTimeRunsOutAndKeepsItsHighScore()
    {
        SceneManager.LoadScene(Game.Jumping);
        Host.Step(0.02f);
        Jobs.Tap(true);
        Jobs.Tap(false);
        Jobs.Tap(true);
        Game.Run(11);
        Assert.Equal("2", MinigameGameOverUI.Instance.HighScoreText.text);
        Assert.Equal(1, MasterOfCoin.Instance.CoinValue.CurrentValue);
        Game.Restart();
        Assert.Equal(2, DataSaveManager.Instance.GetData<StableData>().MinigamesData.MinigamesDict["Jumping Pony"].HighScore);
    }

    [Fact]
    public void TheLootBoxCountsDownFromTheNetworkTimeAndNeedsTheNetwork()
    {
        var box = LootBoxManager.Instance;
        Assert.True(box.LootBoxCanBeOpened);
        var loot = box.OpenLootBox(new Assets.Scripts.Loot.LootBoxes.WinterLootBox());
        Assert.True(loot.Item != null || loot.Amount >= 100);
        Assert.Equal("03:00:01", box.LootBoxRemainingTimeHHMMSS);
        Application.internetReachability = NetworkReachability.NotReachable;
        box.gameObject.SendMessage("OnApplicationPause", false);
        Assert.False(box.LootBoxCanBeOpened);
    }

    [Fact]
    public void NightCarriesAcrossARestart()
    {
        DayNightManager.Instance.DayTime = 961;
        Game.Restart();
        Assert.False(DayNightManager.Instance.Sky.activeSelf);
        Assert.True(DayNightManager.Instance.HouseWindows.activeSelf);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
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
        for (int i = 0; i < 3; i++) zoomer.ZoomUpButton.Click();
        Assert.Equal(2, zoomer.ZoomIndex);
        zoomer.ZoomDownButton.Click();
        zoomer.ZoomDownButton.Click();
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
        Assert.Equal(10.5f, stink.GetComponent<ParticleSystem>().emission.rateOverTime.constantMax);
        stink.Lerp = 0;
        Assert.False(stink.GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void TheSteamAchievementIsStoredInDesktopMode()
    {
        Game.Boot(Game.DataPath, true);
        MySteamManager.Instance.OpenAchievement();
        Assert.Single(Steamworks.SteamUserStats.Achievements);
        Assert.True(Steamworks.SteamAPI.Running);
    }
}
