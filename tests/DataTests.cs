/*
 * Checks game data and saved progress, the wallet and limited shop items, the game mode and
 * additive world-scene loading. Each test instance points EngineHost at its own temporary
 * PlayerPrefs file and calls Restart. Any value set before a later Restart must have been saved to
 * reach the reloaded singletons. Dispose deletes the file after the base cleanup.
 */
using System;
using System.IO;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine;
using Xunit;

/// <summary>Tests of game data and progress, wallet and limited items, game mode, world scene loading.</summary>
public class DataTests : World
{
    /// <summary>
    /// A new GUID per instance gives each test its own save file, so saved progress never leaks
    /// between tests.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), "datatests-" + Guid.NewGuid().ToString("N") + ".json");

    public DataTests()
    {
        EngineHost.PlayerPrefsFile = prefs;
        // Restart makes the singletons load from the new file before any test code runs.
        Restart();
    }

    public override void Dispose()
    {
        base.Dispose();
        File.Delete(prefs);
    }

    static GDEUnLockItemData Item(string key) => Data<GDEUnLockItemData>(key);
    static int WorldScenes => UnityEngine.Object.FindObjectsOfType<SceneItem>().Length;

    static string Errors(Action action)
    {
        // Redirects the console's error writer for the action's duration only. The finally block
        // puts the old writer back even if the action throws.
        var old = Console.Error;
        var sw = new StringWriter();
        Console.SetError(sw);
        try { action(); } finally { Console.SetError(old); }
        return sw.ToString();
    }

    /// <summary>
    /// Registers a second world scene whose loader creates a GameObject named scene2 carrying a
    /// SceneItem, which is what WorldScenes counts.
    /// </summary>
    static void AddWorld2() => EngineHost.RegisterScene("scene2", () => new GameObject("scene2").AddComponent<SceneItem>().sceneName = "scene2");

    [Fact]
    public void DesignDataLoadsAndSavedProgressSurvivesARestart()
    {
        var main = Main.Sington();
        Assert.Equal((1000, 10, 1, "car1"), (User.money, User.diamond, User.nowlevel, User.nowcar));
        Assert.Equal(new[] { "level1", "level2", "level3" }, main.GetKeysBySchema("LevelData"));
        var level2 = main.GetNowLevelData(2);
        Assert.Equal((false, 150f, 40f, 6), (level2.isunlcok, level2.Time, level2.g1st, level2.firdtDiamond));
        Assert.True(main.GetGameDate().ContainsKey("Mission2"));
        // There are only three level keys, so a fourth level returns null.
        Assert.Null(main.GetNowLevelData(4));

        User.money = 1234;
        User.nowcar = "car2";
        level2.isunlcok = true;
        // Values changed through the data objects must be saved to survive the reload.
        Restart();
        Assert.Equal((1234, "car2"), (User.money, User.nowcar));
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
    }

    [Fact]
    public void ResetAndResetAllBringBackDesignValuesForGood()
    {
        var car = Data<GDECarData>("car1");
        car.nowLevel = 3;
        car.oilCarNow = 7;
        var level = Main.Sington().GetNowLevelData(2);
        level.isunlcok = true;
        level.nowStars = 3;
        var pack = Item("FirstPurchasePack");
        pack.goodCount = 0;
        pack.info = "sold";
        Restart();

        car = Data<GDECarData>("car1");
        // Reset_nowLevel restores only that field, so oilCarNow keeps its changed value of 7.
        car.Reset_nowLevel();
        level = Main.Sington().GetNowLevelData(2);
        level.ResetAll();
        pack = Item("FirstPurchasePack");
        pack.ResetAll();
        Assert.Equal((0, 7), (car.nowLevel, car.oilCarNow));
        Assert.Equal((false, 0), (level.isunlcok, level.nowStars));
        Assert.Equal((1, "3000 coins and Bus 2", "ByDollar"), (pack.goodCount, pack.info, pack.unlockType.Key));
        // The resets are saved: after another reload the design values remain.
        Restart();
        car = Data<GDECarData>("car1");
        Assert.Equal((0, 7), (car.nowLevel, car.oilCarNow));
        Assert.False(Main.Sington().GetNowLevelData(2).isunlcok);
        Assert.Equal(1, Item("FirstPurchasePack").goodCount);
    }

    [Fact]
    public void WalletEarnsAndChargesAndRefusesAChargeBeyondTheCash()
    {
        // Worked numbers: 1000 + 500 = 1500, paying 300 leaves 1200, and a charge of 1201 exceeds
        // that and is refused.
        Main.EarnMoney(500);
        Assert.True(Main.PayMoeny(300));
        Assert.False(Main.PayMoeny(1201));
        Assert.Equal(1200, User.money);
        // Adjusting by -1200 brings the saved user data to exactly 0.
        Assert.True(Main.AdjustMoney(-1200, false));
        Assert.Equal(0, Data<GDEUserDataData>("UserData").money);
        Assert.Equal(new[] { "Buy", "Buy" }, MasterAudio.PlayedSounds);
    }

    [Fact]
    public void SellingLeavesUnlimitedDropsCountedWithTheirChainAndOnlyLogsSoldOut()
    {
        var unlimited = Item("CoinPack1");
        var pack = Item("FirstPurchasePack");
        Assert.True(Main.CheckUnlockItemsAvailable(pack));
        // The unlimited pack keeps its goodCount of -1 after a sale and stays available.
        Main.SellUnlockItems(unlimited);
        Main.SellUnlockItems(pack);
        Assert.Equal(-1, Item("CoinPack1").goodCount);
        // Selling the first-purchase pack also sells UnlockCar2, so both counts drop to 0.
        Assert.Equal((0, 0), (Item("FirstPurchasePack").goodCount, Item("UnlockCar2").goodCount));
        Assert.True(Main.CheckUnlockItemsAvailable(unlimited));
        Assert.False(Main.CheckUnlockItemsAvailable(pack));

        // Selling a sold-out item changes nothing and only writes an error, and so does selling
        // null.
        string log = Errors(() => { Main.SellUnlockItems(pack); Main.SellUnlockItems(null); });
        Assert.Equal((0, 0), (Item("FirstPurchasePack").goodCount, Item("UnlockCar2").goodCount));
        Assert.Contains("FirstPurchasePack --> Good have been sell out", log);
        Assert.Contains("GDEUnLockItemData Item is null", log);
    }

    [Fact]
    public void FirstRunIsCareerWithAllModesOpenAndTheChosenModePersists()
    {
        var mode = ModeInfo.GetSington();
        Assert.True(mode.IsInCareerMode());
        Assert.True(mode.CareerModeIsUnlock && mode.FreeModeIsUnlock && mode.MissionModeIsUnlock);
        mode.NowModeInfo = ModeInfo.ModeType.Mission;
        mode.FreeModeIsUnlock = false;
        Restart();
        mode = ModeInfo.GetSington();
        Assert.Equal(ModeInfo.ModeType.Mission, mode.NowModeInfo);
        Assert.True(mode.IsInMissionMode());
        Assert.False(mode.IsInCareerMode() || mode.IsInFreeMode());
        // Changes to the mode data survive a restart.
        Assert.False(mode.FreeModeIsUnlock); // the first-run defaults don't reopen it
    }

    [Fact]
    public void OneWorldSceneAtATimeKeptAcrossLevelsAndReplacedByAnotherName()
    {
        AddWorld2();
        Load("Cover");
        var manage = MultiSceneManage.GetSingle();
        // LoadScene returns an operation that completes within a 0.1-second step.
        var op = manage.LoadScene("scene1");
        EngineHost.Step(0.1f);
        Assert.True(op.isDone);
        var world = Find("scene1");
        Assert.NotNull(world);
        Load("SceneSelect");
        // Asking for the world that is already loaded returns null and keeps the same object, even
        // across a level load.
        Assert.Null(manage.LoadScene("scene1"));
        EngineHost.Step(0.1f);
        Assert.Same(world, Find("scene1"));
        Assert.Equal(1, WorldScenes);

        // A different name replaces the loaded world, so only one SceneItem remains.
        manage.LoadScene("scene2");
        EngineHost.Step(0.1f);
        Assert.Null(Find("scene1"));
        Assert.Equal(1, WorldScenes);
        Assert.Equal("scene2", manage.nowScene.sceneName);
        Assert.Equal("scene2", MultiSceneManage.nowSceneName);
    }

    [Fact]
    public void LoadLevelAndSyncLoadsAreTrackedAndCheckDestroySceneDropsOnlyAnotherName()
    {
        AddWorld2();
        Load("Cover");
        var manage = MultiSceneManage.GetSingle();
        // Before any world is loaded there is nothing to destroy.
        Assert.False(manage.CheckDestroyScene("scene1"));
        // LoadLevel loads its world alongside the active level: Cover stays active and the loader
        // object survives.
        new GameObject("Loader").AddComponent<LoadLevel>()._sceneName = "scene1";
        EngineHost.Step(0.1f);
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.NotNull(Find("Loader"));
        Assert.NotNull(Find("scene1"));
        // A synchronous load of the already loaded world does not add a second one.
        manage.LoadSceneWithoutAsync("scene1");
        EngineHost.Step(0.1f);
        Assert.Equal(1, WorldScenes);

        Assert.False(manage.CheckDestroyScene("scene1"));
        EngineHost.Step(0.1f);
        Assert.NotNull(Find("scene1"));
        // Only a different name drops the current world, leaving none loaded.
        Assert.True(manage.CheckDestroyScene("scene2"));
        EngineHost.Step(0.1f);
        Assert.Equal(0, WorldScenes);
        manage.LoadSceneWithoutAsync("scene2");
        EngineHost.Step(0.1f);
        Assert.Equal("scene2", manage.nowScene.sceneName);
        Assert.Equal(1, WorldScenes);
    }
}
