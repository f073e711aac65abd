/*
 * Exercises game modes, screenshots, the day and night cycle, UI widgets, follow helpers and world
 * pieces through the engine host, one xUnit fact at a time. Most facts follow the same order: set
 * the game mode, load a scene with Load, drive time with EngineHost.Step or Frame, simulate
 * triggers, clicks or axes, then assert on singletons, PlayerPrefs-backed user data or found
 * objects. The mode and the PlayerPrefs keys must be set before Load, because the loaded scene
 * reads them as it starts. The World base resets the engine and the game's statics for each
 * instance. Each instance also owns a temporary screenshot folder, which Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CnControls;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Tests of free and mission modes, screenshot, day and night, UI widgets, follow helpers, world pieces.</summary>
public class ModesWidgetsTests : World
{
    /// <summary>
    /// One shared comparer for approximate Vector3 and Color checks; it keeps no state, so one
    /// static instance serves every fact.
    /// </summary>
    static readonly Near near = new Near();
    /// <summary>
    /// Writes the mode onto the mode singleton; facts call it before Load so the scene starts in
    /// that mode.
    /// </summary>
    static void Mode(ModeInfo.ModeType m) => ModeInfo.GetSington().NowModeInfo = m;
    /// <summary>
    /// Simulates the player's ParkCube collider entering the given trigger; ParkCube must be active
    /// in the loaded scene, or Find returns null.
    /// </summary>
    static void Enter(GameObject trigger) => EngineHost.TriggerEnter(trigger, Find("ParkCube"));
    /// <summary>
    /// Picks the MissionNode whose nodeName matches; First throws if the scene has no such node,
    /// which fails the fact early.
    /// </summary>
    static GameObject Node(string name) => Object.FindObjectsOfType<MissionNode>().First(n => n.nodeName == name).gameObject;

    /// <summary>
    /// A per-instance folder under the temp path; the "N" Guid format gives 32 hex digits with no
    /// hyphens, so separate instances never share a folder.
    /// </summary>
    readonly string shots = Path.Combine(Path.GetTempPath(), "t4shots" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Resets the engine first, then removes the screenshot folder recursively if any shot created
    /// it.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        if (Directory.Exists(shots)) Directory.Delete(shots, true);
    }

    // ---------- free mode ----------

    [Fact]
    public void FreeMode_ResultPaysOneDiamondPerGuide()
    {
        // Two guides are collected with 1.5 s of play after each, and OnExit opens the result
        // panel; one frame lets its texts update.
        Mode(ModeInfo.ModeType.Free);
        Load("ingame", 1);
        int diamonds = User.diamond;
        Enter(Node("Guide1"));
        EngineHost.Step(1.5f);
        Enter(Node("Guide2"));
        EngineHost.Step(1.5f);
        CarParkGameRule.single.OnExit();
        EngineHost.Frame();
        // The result reads guides x2, x1 per guide and 2 diamonds in total (2 × 1). The user gains
        // exactly those 2 diamonds, and timeScale 0 shows the game is paused behind the result.
        Assert.Equal(new[] { "x2", "x1", "2" }, new[] { Txt("Result/Guides"), Txt("Result/PerGuide"), Txt("Result/Diamonds") });
        Assert.Equal(diamonds + 2, User.diamond);
        Assert.Equal(0f, Time.timeScale);
    }

    /// <summary>
    /// Guide2, then Guide1 twice: only one guide counts. Guide1 pays once, and Guide2 is still
    /// active afterwards.
    /// </summary>
    [Fact]
    public void FreeMode_GuidePaysOnlyWhileRunningAndOnce_ExitNeedsControl()
    {
        // Clearing canControl before OnExit must stop the result panel from appearing at all.
        Mode(ModeInfo.ModeType.Free);
        Load("ingame", 1);
        var rule = CarParkGameRule.single;
        Enter(Node("Guide2"));
        Enter(Node("Guide1"));
        Enter(Node("Guide1"));
        EngineHost.Step(1.5f);
        Assert.Equal(1, rule.eatGuide);
        Assert.True(Node("Guide2").GetComponent<GuidePointNode>().isActive);
        rule.userCar.canControl = false;
        rule.OnExit();
        Assert.Null(Find("Canvas/Result"));
    }

    // ---------- mission mode ----------

    [Fact]
    public void MissionMode_DeliveredTrailerPaysTheRewardAndClearsTheMission()
    {
        // Mission flow: Port opens the offer list, the first offer is "Containers to the farm
        // $200", TrailerCenter hooks the trailer and DropCenter delivers it.
        Mode(ModeInfo.ModeType.Mission);
        Load("ingame", 1);
        int money = User.money;
        Enter(Find("Port"));
        EngineHost.Frame();
        Assert.Equal("Containers to the farm  $200", Find("MissionPanel/List").GetComponentsInChildren<Text>()[0].text);
        Find("MissionPanel/List").GetComponentsInChildren<Button>()[0].onClick.Invoke();
        EngineHost.Frame();
        Enter(Find("TrailerCenter"));
        EngineHost.Step(3);
        Assert.NotNull(CarParkGameRule.single.userCarPartyBus.nowConnetBody);
        Assert.True(CarInfo.GetSingle().IsHaveLoader);
        Enter(Find("DropCenter"));
        EngineHost.Step(3);
        // Delivery pays exactly the offer's $200. It also clears the current mission and the car's
        // mission flag, and unhooks the trailer body.
        Assert.Equal(money + 200, User.money);
        Assert.Null(MissionManager.single.nowMission);
        Assert.False(CarInfo.GetSingle().IsHaveMission);
        Assert.Null(CarParkGameRule.single.userCarPartyBus.nowConnetBody);
    }

    /// <summary>
    /// The panel title names the point entered, Port; at Farm the title is emptied, since that
    /// point has no missions.
    /// </summary>
    [Fact]
    public void MissionPanel_TitleOfThePoint_ClearedWhereItHasNoMissions()
    {
        Mode(ModeInfo.ModeType.Mission);
        Load("ingame", 1);
        Enter(Find("Port"));
        EngineHost.Frame();
        Assert.Equal("Port", Txt("MissionPanel/Title"));
        Enter(Find("Farm"));
        EngineHost.Frame();
        Assert.Equal("", Txt("MissionPanel/Title"));
    }

    /// <summary>
    /// Seeds PlayerPrefs as if a Mission2 run had been saved, with the car at x 30, z 5, before the
    /// scene loads.
    /// </summary>
    [Fact]
    public void MissionMode_HeldMissionResumesAtRestartAndBlocksNewOffers()
    {
        PlayerPrefs.SetString("MissionManager_Mission", "Mission2");
        CarInfo.GetSingle().IsHaveMission = CarInfo.GetSingle().PreIsSave = true;
        PlayerPrefs.SetFloat("MissionCar_x", 30);
        PlayerPrefs.SetFloat("MissionCar_z", 5);
        Mode(ModeInfo.ModeType.Mission);
        Load("ingame", 1);
        // On load the held mission is restored and its trailer point is placed at (-34, 0, 20).
        // The car's parent is moved to the saved x and z with y 0.
        Assert.Equal("Mission2", MissionManager.single.nowMission.Key);
        Assert.Equal(new Vector3(-34, 0, 20), MissionManager.single.trailerPoint.transform.position);
        Assert.Equal(new Vector3(30, 0, 5), Find("ParkCube").transform.parent.position);
        // While a mission is held, entering Port opens no offer panel but still records Port as
        // the entered point; leaving the trigger clears it.
        Enter(Find("Port"));
        EngineHost.Frame();
        Assert.Null(Find("MissionPanel"));
        Assert.Equal("Port", MissionManager.single.enterMissionPoint.pointName);
        EngineHost.TriggerExit(Find("Port"), Find("ParkCube"));
        Assert.Null(MissionManager.single.enterMissionPoint);
    }

    // ---------- screenshot ----------

    [Fact]
    public void Screenshot_WritesAPngFile_SkipsInactiveListedCameras()
    {
        // With the default camera list, one shot writes a single .png into the test folder.
        Load("ingame", 1);
        MobileScreenshot.MobileScreenshotManager.Folder = shots;
        var rule = CarParkGameRule.single;
        rule.GetScreenshotWithCameraList();
        EngineHost.Step(0.1f);
        Assert.Single(Directory.GetFiles(shots, "*.png"));
        // The folder is deleted here so the next step can show that a list holding only an
        // inactive camera writes nothing, not even the folder.
        Directory.Delete(shots, true);
        var off = new GameObject("Off").AddComponent<Camera>();
        off.gameObject.SetActive(false);
        rule.cameraListShoot = new[] { off };
        rule.GetScreenshotWithCameraList();
        EngineHost.Step(0.1f);
        Assert.False(Directory.Exists(shots));
        // A mixed list skips the inactive camera and still produces exactly one file.
        rule.cameraListShoot = new[] { off, Find<Camera>() };
        rule.GetScreenshotWithCameraList();
        EngineHost.Step(0.1f);
        Assert.Single(Directory.GetFiles(shots));
    }

    // ---------- day and night ----------

    [Fact]
    public void DayTime_StartsAtLocalTime_SunAngleAndColoursAtNoon()
    {
        // The clock turns 15 degrees per hour (360 / 24). Mathf.Repeat wraps the difference into
        // [0, 360), and the min of turn and 360 − turn gives the circular gap, so 23.99 h and 0.01
        // h count as close. A 1° limit is 4 minutes.
        Mode(ModeInfo.ModeType.Mission);
        Load("ingame", 0.1f);
        var day = LanvozaDayTimeSystem.GetSington();
        float turn = Mathf.Repeat((float)DateTime.Now.TimeOfDay.TotalHours * 15 - day.nowTime * 15, 360f);
        Assert.InRange(Mathf.Min(turn, 360 - turn), 0, 1);
        // At noon the sun points straight down, is white at full intensity, and the ambient and
        // water horizon colours take their noon keys.
        day.SetTime(12);
        Assert.Equal(new Vector3(0, -1, 0), day.sun.transform.forward, near);
        Assert.Equal(Color.white, day.sun.color, near);
        Assert.Equal(1f, day.sun.intensity, 3);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), RenderSettings.ambientSkyColor, near);
        Assert.Equal(new Color(0.3f, 0.3f, 1f), day.water.GetColor("_HorizonColor"), near);
    }

    [Fact]
    public void DayTime_OutsideMissionModeLightsThreeOClockAndSwitchesOff()
    {
        // Outside mission mode the DayTime object is gone and the time is fixed at 15. The
        // asserted angles fit hour × 15 − 90 reduced by 360: 15 h gives 135, 12 h gives 90
        // (straight down), −21 h gives −45.
        Load("ingame", 0.1f);
        var day = LanvozaDayTimeSystem.GetSington();
        Assert.Null(Find("DayTime"));
        Assert.Equal(15f, day.nowTime);
        Assert.Equal(135f, day.nowLightAngle.x, 3);
    }

    [Fact]
    public void DayTime_WeatherChoiceSwitchesDataAndEffect()
    {
        // Choosing Rain by name shows its effect and greys the noon sun to 0.5. An index of 7
        // lands on weather 1, and index 0 removes the rain effect again.
        Mode(ModeInfo.ModeType.Mission);
        Load("ingame", 0.5f);
        var day = LanvozaDayTimeSystem.GetSington();
        LanvozaDayTimeSystem.ChangeWeather("Rain");
        day.SetTime(12);
        Assert.NotNull(Find("RainEffect"));
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), day.sun.color, near);
        LanvozaDayTimeSystem.ChangeWeather(7);
        Assert.Equal(1, day.index);
        LanvozaDayTimeSystem.ChangeWeather(0);
        Assert.Null(Find("RainEffect"));
    }

    [Fact]
    public void DayTime_FollowsTheGameClock_EditedKeys_AngleOutsideRanges()
    {
        // With TimeSystem as the source and its speed at 0, the clock stays at 12.5 × 3600 = 45000
        // s, which reads back as 12.5 hours.
        Mode(ModeInfo.ModeType.Mission);
        Load("ingame", 1);
        var day = LanvozaDayTimeSystem.GetSington();
        day.timeInitType = LanvozaDayTimeSystem.TimeInitType.TimeSystem;
        TimeSystem.GetSingle().speed = 0;
        TimeSystem.GetSingle().nowTime = 12.5 * 3600;
        EngineHost.Step(0.2f);
        Assert.Equal(12.5f, day.nowTime);
        day.SetTime(12);
        // Storing a red sun as the noon key shows up again at hour 36, so 36 is treated as 12 (36
        // − 24).
        day.sun.color = Color.red;
        day.GetNowTimeColorSettingValue();
        day.SetTime(36);
        Assert.Equal(Color.red, day.sun.color, near);
        // Deleting the key while at hour 36 removes the noon key, so noon no longer reads red: the
        // green channel is back above 0.4.
        day.DeleteNowTimeKey();
        day.SetTime(12);
        Assert.True(day.sun.color.g > 0.4f);
        day.SetTime(-21);
        Assert.Equal(-45f, day.nowLightAngle.x, 3);
    }

    // ---------- UI widgets ----------

    static T Make<T>(string name) where T : Component
    {
        // UI components here expect a RectTransform, so it is added before the component under
        // test.
        var g = new GameObject(name);
        g.AddComponent<RectTransform>();
        return g.AddComponent<T>();
    }

    [Fact]
    public void Widgets_BarsShowTheirValues()
    {
        // Fill(50.6) prints the value cut to 50 against a maximum of 200. The bar fills to 50.6 /
        // 200 = 0.253.
        Load("Garage", 1);
        var speed = Find("Speed").GetComponent<PropertyDisplayer>();
        speed.Fill(50.6f);
        EngineHost.Frame();
        Assert.Equal("Speed 50/200", Txt("Speed/Value"));
        Assert.Equal(0.253f, Find("Speed/Bar/Fill").GetComponent<Image>().fillAmount, 3);
    }

    [Fact]
    public void Bars_WhilePausedProcessBarMoves()
    {
        // The first Fill sets 0.2 at once. With timeScale 0 the next Fill still moves at
        // tweenMoveSpeed 1 per second, so after 0.2 s it reads 0.2 + 0.2 = 0.4. withoutTween makes
        // Fill jump straight to 0.9.
        var bar = Make<ProcessBar>("Bar");
        bar.slotImage = bar.gameObject.AddComponent<Image>();
        bar.tweenMoveSpeed = 1;
        bar.Fill(0.2f);
        Assert.Equal(0.2f, bar.slotImage.fillAmount, 4);
        Time.timeScale = 0;
        bar.Fill(0.7f);
        EngineHost.Step(0.2f);
        Assert.Equal(0.4f, bar.slotImage.fillAmount, 3);
        bar.withoutTween = true;
        bar.Fill(0.9f);
        Assert.Equal(0.9f, bar.slotImage.fillAmount, 4);
    }

    [Fact]
    public void Widgets_CabControlsFollowTheirButtons()
    {
        // Gear starts in drive (D lit). Pressing down shifts to reverse: the Vertical axis reads
        // −1 and the two sprites swap.
        Mode(ModeInfo.ModeType.Free);
        Load("ingame", 1);
        var gear = Find("Gear").GetComponent<DirCtrl>();
        var d = Find("Gear/D").GetComponent<Image>();
        var r = Find("Gear/R").GetComponent<Image>();
        Assert.Equal(new[] { "sprite1", "sprite0" }, new[] { d.sprite.name, r.sprite.name });
        gear.button.OnPointerDown(null);
        gear.OnDown();
        Assert.Equal(-1f, CnInputManager.GetAxis("Vertical"));
        Assert.Equal(new[] { "sprite0", "sprite1" }, new[] { d.sprite.name, r.sprite.name });
        // ChangeValue(0.5) is asserted to fill the time bar to 0.4.
        Find("TimeBar").GetComponent<FillImage>().ChangeValue(0.5f);
        Assert.Equal(0.4f, Find("TimeBar").GetComponent<Image>().fillAmount, 4);
        // ChangeTo2 leaves only the steering wheel among the three control layouts active.
        Find("Controls").GetComponent<CarControlUI>().ChangeTo2();
        Assert.Equal(new[] { false, true, false }, new[] { "Buttons", "SteeringWheel", "Tilt" }.Select(n => Find("Controls/" + n) != null));
        // While playing, each radio bar's height stays between 0.01 and 113; 0.6 s after StopPlay
        // every bar rests at (15, 0).
        var radio = Find("Radio").GetComponent<CarInsideRadio>();
        radio.StartPlay();
        EngineHost.Step(0.2f);
        Assert.All(radio.bars, b => Assert.InRange(b.sizeDelta.y, 0.01f, 113));
        radio.StopPlay();
        EngineHost.Step(0.6f);
        Assert.All(radio.bars, b => Assert.Equal(new Vector2(15, 0), b.sizeDelta));

        // Toggling shows the info panel. DestroyRecovyTime removes it and restores timeScale from
        // 0.5 to 1.
        var set = CarParkGameRule.single.uiCtrl.infoPanel.GetComponent<GameObjectSet>();
        set.ToggleActive();
        Assert.NotNull(Find("Info"));
        Time.timeScale = 0.5f;
        set.DestroyRecovyTime();
        EngineHost.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find("Info"));
    }

    [Fact]
    public void Widgets_TextsTipsAndPageDots()
    {
        // The loading tip starts as one of its list's strings at full alpha and has changed after
        // 2 s. By then the loading bar is full.
        Load("Loading", 0.6f);
        var tip = Find("LoadingPanel/Tip").GetComponent<Text>();
        var strs = tip.GetComponent<ChangeText>().strs;
        string first = tip.text;
        Assert.Contains(first, strs);
        Assert.Equal(1f, tip.color.a);
        EngineHost.Step(2);
        Assert.NotEqual(first, tip.text);
        Assert.Equal(1f, Find("LoadingPanel/Bar").GetComponent<Image>().fillAmount, 2);

        // Three pages with page 1 current should give three dots with only the middle one lit; the
        // third dot sits at (20, 0).
        var pages = Make<PageSelect>("Pages");
        pages.maxPage = 3;
        pages.nowPage = 1;
        var dots = Make<PagePoint1>("Dots");
        dots.selector = pages;
        dots.choosePoint = new Sprite { name = "on" };
        dots.noChoosePoint = new Sprite { name = "off" };
        EngineHost.Step(0.2f);
        Assert.Equal("off on off", string.Join(" ", dots.points.Select(p => p.sprite.name)));
        Assert.Equal(new Vector2(20, 0), dots.points[2].rectTransform.anchoredPosition);
    }

    [Fact]
    public void Widgets_PanelsOpenCloseAndChangeScene()
    {
        // Help starts open at scale one, closes to zero within 0.4 s from CloseHelp, and reopens
        // from HelpButton.
        Load("Cover", 0.5f);
        var help = Find("Canvas/Help").transform;
        Assert.Equal(Vector3.one, help.localScale);
        Find("CloseHelp").GetComponent<UITBtnTrigger>().OnPointerClick(null);
        EngineHost.Step(0.4f);
        Assert.Equal(Vector3.zero, help.localScale);
        Find("HelpButton").GetComponent<UITBtnTrigger>().OnPointerClick(null);
        EngineHost.Step(0.4f);
        Assert.Equal(Vector3.one, help.localScale);

        // A pushed widget is parented under Widgets and has scaled up to one after 0.3 s.
        var widget = new WidgetPushData().Push();
        EngineHost.Step(0.3f);
        Assert.Same(Find("Widgets").transform, widget.transform.parent);
        Assert.Equal(Vector3.one, widget.transform.localScale);

        // Without a clickAction the popup stays after a click; once an action is set, the click
        // runs it and the popup is removed.
        var popup = Find("TipPopup").GetComponent<TipShow>();
        popup.targetButton.OnPointerClick(null);
        EngineHost.Frame();
        Assert.NotNull(Find("TipPopup"));
        bool done = false;
        popup.clickAction = () => done = true;
        popup.targetButton.OnPointerClick(null);
        EngineHost.Frame();
        Assert.True(done);
        Assert.Null(Find("TipPopup"));

        // OnPlay loads SceneSelect within 1.5 s.
        help.GetComponent<HelpCtrl>().OnPlay();
        EngineHost.Step(1.5f);
        Assert.Equal("SceneSelect", Application.loadedLevelName);
    }

    // ---------- follow and face helpers ----------

    [Fact]
    public void FollowHelpers_TrackTheirTarget()
    {
        // The camera at (0, 10, −10) carries the MainCamera tag, which is what FaceCamera turns
        // toward.
        var target = new GameObject("Target").transform;
        var cam = new GameObject("Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 10, -10);
        var fix = new GameObject("Fix").AddComponent<FixToTarget>();
        fix.target = target;
        var face = new GameObject("Face").AddComponent<FaceCamera>();
        var still = new GameObject("Still").AddComponent<FaceCamera>();
        still.isUseFace = false;
        // Camera2DFollow starts as a child of its target; the first frame detaches it.
        var follow = new GameObject("Follow2D").AddComponent<Camera2DFollow>();
        follow.transform.SetParent(target, false);
        follow.transform.localPosition = new Vector3(0, 0, -10);
        follow.target = target;
        EngineHost.Frame();
        Assert.Null(follow.transform.parent);
        target.position = new Vector3(5, 2, 0);
        target.eulerAngles = new Vector3(0, 90, 0);
        EngineHost.Frame();
        // FixToTarget copies the target's position and its 90° yaw, so forward becomes +x.
        // FaceCamera turns as asserted, and the one with isUseFace off keeps +z.
        Assert.Equal(target.position, fix.transform.position, near);
        Assert.Equal(Vector3.right, fix.transform.forward, near);
        Assert.Equal(new Vector3(0, 5, -10).normalized, face.transform.forward, near);
        Assert.Equal(Vector3.forward, still.transform.forward, near);
        // After 15 s the 2D follower has settled on the target's x and y and kept its z of −10.
        EngineHost.Step(15);
        Assert.Equal(new Vector3(5, 2, -10), follow.transform.position, near);
    }

    // ---------- world pieces and editor tools ----------

    static string Nodes(MissionHandle h) => string.Join("; ", h.GetComponentsInChildren<MissionNode>(true)
        .Select(n => n.GetType().Name + " " + n.nodeName + " " + n.transform.position + " > " + string.Join(",", n.nextNodes.Select(x => x.nodeName))).OrderBy(x => x));

    /// <summary>
    /// Skin index 2 selects the second variants, and name[..^8] drops the last eight characters
    /// before names are compared. The placeholder ItemSkin objects are gone after load, and in free
    /// mode only Map/2 of the four maps is active.
    /// </summary>
    [Fact]
    public void World_MapAndSkinsShowTheChosenVariant()
    {
        SceneChanger.index = 2;
        Load("Garage", 0.1f);
        var looks = Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("Tree") || t.name.StartsWith("House")).ToList();
        Assert.Equal(new[] { "House2", "Tree2", "Tree2" }, looks.Select(t => t.name[..^8]).OrderBy(n => n));
        Assert.Equal(new Vector3(10, 0, 15), looks.First(t => t.name.StartsWith("House")).position);
        Assert.Empty(Object.FindObjectsOfType<ItemSkin>());
        Mode(ModeInfo.ModeType.Free);
        Load("ingame", 0.3f);
        Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4).Select(i => Find("Map/" + i) != null));
    }

    [Fact]
    public void ItemSkin_ZeroDensityDropsThePlaceholder()
    {
        // Setting every Tree skin density to 0 on the loaded prefab leaves no tree at all, while
        // House0 still appears.
        foreach (var m in Resources.Load<GameObject>("Skin/Tree").GetComponent<ItemSkin>().skinList) m.density = 0;
        Load("Garage", 0.1f);
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("Tree"));
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("House0"));
    }

    [Fact]
    public void Map_RandomExitFromTheRoadTable_UnknownEntryKeepsRotation()
    {
        // Forty draws with entry (0, 1) collect the distinct exits: left, straight and right. With
        // is90, only left and right remain, and the tile's yaw is 90 for a right exit and 270 for
        // a left one.
        var map = Make<Map>("Tile");
        Vector2[] Exits() => Enumerable.Range(0, 40).Select(i => { map.ChooseRotateRandom(new Vector2(0, 1)); return map.outMapVec; }).Distinct().OrderBy(v => v.x).ToArray();
        Assert.Equal(new[] { new Vector2(-1, 0), new Vector2(0, 1), new Vector2(1, 0) }, Exits());
        map.is90 = true;
        Assert.Equal(new[] { new Vector2(-1, 0), new Vector2(1, 0) }, Exits());
        Assert.Equal(map.outMapVec.x > 0 ? 90 : 270, map.transform.eulerAngles.y, 2);
        // Entry (2, 2) is not in the table, so the previous rotation stays.
        map.ChooseRotateRandom(new Vector2(2, 2));
        Assert.Equal(map.outMapVec.x > 0 ? 90 : 270, map.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void World_LevelEditorSavesClearsAndLoadsTheNodes()
    {
        // A unique level name keeps this save file apart from any other. The file is deleted after
        // loading.
        var level = (GameObject)Object.Instantiate(Resources.Load("Level/Level2"));
        var handle = level.GetComponent<MissionHandle>();
        level.name = "t4-" + Guid.NewGuid().ToString("N");
        var editor = level.GetComponent<LevelEditor>();
        // The sorted node summary taken before SaveData must match the one after ClearLevel and
        // LoadLevel, with firstNode pointing back at the SetCarPositionNode.
        string before = Nodes(handle);
        editor.SaveData();
        editor.ClearLevel();
        Assert.Equal(0, level.transform.childCount);
        editor.LoadLevel();
        File.Delete(handle.LevelPath());
        Assert.Equal(before, Nodes(handle));
        Assert.Contains("GetBodyNode GetTrailer (0.00, 0.00, 12.00) > BusStop", before);
        Assert.Same(level.GetComponentInChildren<SetCarPositionNode>(), handle.firstNode);
    }

    [Fact]
    public void LevelEditor_LoadPutsMovedNodesBackInPlace_MissingFileChangesNothing()
    {
        // Loading puts a moved, unlinked ParkCarNode back to its saved position and links, using
        // the same object rather than a copy.
        var level = (GameObject)Object.Instantiate(Resources.Load("Level/Level1"));
        var handle = level.GetComponent<MissionHandle>();
        level.name = "t4-" + Guid.NewGuid().ToString("N");
        var editor = level.GetComponent<LevelEditor>();
        var stop = level.GetComponentsInChildren<ParkCarNode>()[0];
        editor.SaveData();
        string saved = Nodes(handle);
        stop.transform.position = Vector3.one;
        stop.nextNodes = new MissionNode[0];
        editor.LoadLevel();
        File.Delete(handle.LevelPath());
        Assert.Equal(saved, Nodes(handle));
        Assert.Same(stop, level.GetComponentsInChildren<ParkCarNode>().Single());
        // Once the save file is gone, LoadLevel leaves the node where it is.
        stop.transform.position = Vector3.one;
        editor.LoadLevel();
        Assert.Equal(Vector3.one, stop.transform.position);
    }

    [Fact]
    public void World_LevelCreatorKeepsSomeMissionsAndOneFinal()
    {
        // Six missions spaced 10 apart on x and three finals are given. SendMessage reaches
        // CreartLevel by name.
        var creator = new GameObject("Creator").AddComponent<LevelCreator>();
        var missions = Enumerable.Range(0, 6).Select(i => new GameObject("M" + i)).ToList();
        missions.ForEach(m => m.transform.position = new Vector3(missions.IndexOf(m) * 10, 0, 0));
        var finals = Enumerable.Range(0, 3).Select(i => new GameObject("F" + i)).ToList();
        creator.missionlist = missions.ToList();
        creator.finallist = finals.ToList();
        creator.startpoint = new GameObject("Start").transform;
        creator.SendMessage("CreartLevel");
        // Four missions and one final survive. The start point is raised 2.5 on y at the spot of
        // one removed mission.
        Assert.Equal(4, missions.Count(m => m != null));
        Assert.Single(finals, f => f != null);
        var spots = Enumerable.Range(0, 6).Where(i => missions[i] == null).Select(i => new Vector3(i * 10, 2.5f, 0));
        Assert.Contains(creator.startpoint.position, spots);
    }

    [Fact]
    public void World_LightsPulseLampCullsAndKeeperSurvives()
    {
        // The party light starts red. The beacon is half white 0.3 s in, the light turns blue
        // after 0.7 s more and green after a further 0.5 s.
        Mode(ModeInfo.ModeType.Free);
        Load("ingame", 0.52f);
        var light = Find("PartyLight").GetComponent<Light>();
        var beacon = Find("Beacon").GetComponent<Renderer>();
        Assert.Equal(Color.red, light.color, near);
        EngineHost.Step(0.3f);
        Assert.Equal(Color.white * 0.5f, beacon.sharedMaterial.color, near);
        EngineHost.Step(0.7f);
        Assert.Equal(Color.blue, light.color, near);
        EngineHost.Step(0.5f);
        Assert.Equal(Color.green, light.color, near);

        // The lamp's glow projector follows visibility: off until it becomes visible, and off
        // again when invisible.
        var glow = Find("Lamp/Glow").GetComponent<Projector>();
        Assert.False(glow.enabled);
        Find("Lamp").SendMessage("OnBecameVisible");
        Assert.True(glow.enabled);
        Find("Lamp").SendMessage("OnBecameInvisible");
        Assert.False(glow.enabled);

        // DestroyAllTrees removes every object named Tree. The controller itself is still the same
        // object after Cover loads.
        var keeper = Find("PlaylistController");
        new GameObject("Tree");
        new GameObject("Tree");
        keeper.SendMessage("DestroyAllTrees");
        Assert.Null(Find("Tree"));
        Load("Cover", 0.1f);
        Assert.Same(keeper, Find("PlaylistController"));
    }

    [Fact]
    public void World_WheelToolsAndDriver()
    {
        Mode(ModeInfo.ModeType.Free);
        Load("ingame", 0.3f);
        var bus = Find<PartyBus>();
        // Reads the shared mesh of wheel i.
        Mesh Mesh(int i) => bus.wheels[i].GetComponent<MeshFilter>().sharedMesh;
        // ChangeWheel(1) gives all four wheels mesh and material index 1.
        bus.ChangeWheel(1);
        Assert.All(bus.wheels, w => Assert.Equal("wheel_2", w.GetComponent<MeshRenderer>().sharedMaterial.name));
        Assert.All(Enumerable.Range(0, 4), i => Assert.Same(bus.wheelMeshes[1], Mesh(i)));
        // Sort restores name order after both lists are reversed. ChangeWheelRandom uses one index
        // k for both mesh and material.
        bus.wheelMeshes.Reverse();
        bus.wheelMaterial.Reverse();
        bus.Sort();
        Assert.Equal(new[] { "wheel_1", "wheel_2" }, bus.wheelMeshes.Select(m => m.name).Concat(bus.wheelMaterial.Select(m => m.name)).Distinct());
        Assert.Equal("wheel_1", bus.wheelMeshes[0].name);
        bus.ChangeWheelRandom();
        int k = bus.wheelMeshes.IndexOf(Mesh(0));
        Assert.All(bus.wheels, w => Assert.Same(bus.wheelMaterial[k], w.GetComponent<MeshRenderer>().sharedMaterial));

        // Axis 0.7 plays DriveTurnRight and −1 plays DriveTurnLeft, which stores −1 as oldAxis.
        // The next frame at the same axis is asserted to return to IdleDrive.
        var driver = new GameObject("Driver").AddComponent<DriverMan>();
        var anim = driver.gameObject.AddComponent<Animator>();
        EngineHost.SetAxis("Horizontal", 0.7f);
        EngineHost.Frame();
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("DriveTurnRight"));
        EngineHost.SetAxis("Horizontal", -1);
        EngineHost.Frame();
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("DriveTurnLeft"));
        Assert.Equal(-1f, driver.oldAxis);
        EngineHost.Frame();
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("IdleDrive"));
    }

    [Fact]
    public void Platformer_JumpPressedWhilePausedHappensWhenTimeRuns()
    {
        // A Jump pressed while timeScale is 0 leaves velocity at zero. Once time runs, the jump
        // happens with a leftward push: x < 0 and y > 0.
        Load("Loading");
        var runner = Find("Runner");
        Time.timeScale = 0;
        EngineHost.PressButton("Jump");
        EngineHost.Step(0.1f);
        Assert.Equal(Vector2.zero, runner.GetComponent<Rigidbody2D>().velocity);
        Time.timeScale = 1;
        EngineHost.SetAxis("Horizontal", -0.5f);
        EngineHost.Frame();
        var velocity = runner.GetComponent<Rigidbody2D>().velocity;
        Assert.True(velocity.x < 0 && velocity.y > 0);
    }

    /// <summary>
    /// Vectors count as equal within a distance of 1e-3, colours when the sum of the four channel
    /// gaps is under 1e-3. Hash codes are a constant 0, so any grouping falls back on Equals.
    /// </summary>
    class Near : IEqualityComparer<Vector3>, IEqualityComparer<Color>
    {
        public bool Equals(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-3f;
        public bool Equals(Color a, Color b) => Mathf.Abs(a.r - b.r) + Mathf.Abs(a.g - b.g) + Mathf.Abs(a.b - b.b) + Mathf.Abs(a.a - b.a) < 1e-3f;
        public int GetHashCode(Vector3 v) => 0;
        public int GetHashCode(Color c) => 0;
    }
}
