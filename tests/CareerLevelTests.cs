/*
 * Plays career levels end to end through EngineHost, which fakes frames, timed steps, taps, key
 * presses and trigger contacts, and then checks scene objects, UI text, Time.timeScale and saved
 * user data. Each test starts a level with StartLevel and drives it with Park, which puts the
 * bus's ParkCube collider into named zones in the order given. The zones unlock one another in a
 * chain: FinalPoint exists only after the trailer has been hooked. The static helpers read
 * CarParkGameRule.single on every access, so after a reload they point at the new rule and bus.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Tests of career level, trailer, losing, in-level controls, navigation, park wait bar, getting on and off.</summary>
public class CareerLevelTests : World
{
    /// <summary>
    /// Read afresh on every use, so after OnReset this returns the newly loaded rule.
    /// RetryFromPause relies on that when it compares it with the instance it stored before the
    /// reset.
    /// </summary>
    static CarParkGameRule Rule => CarParkGameRule.single;
    static GameObject Bus => Rule.userCar.gameObject;
    /// <summary>
    /// ParkCube is the collider that stands for the bus in every TriggerEnter and TriggerExit call
    /// in these tests.
    /// </summary>
    static GameObject Cube => Bus.transform.Find("ParkCube").gameObject;
    /// <summary>
    /// Presses mouse button 0 and runs one frame so the press is actually handled.
    /// </summary>
    static void Tap() { EngineHost.PressMouseButton(0); EngineHost.Frame(); }

    // Career level n (unlocked) started from its icon; level 1's first tip is tapped away.
    static void StartLevel(int n)
    {
        // The mode is set before the select scene loads, so the level starts as a career level.
        ModeInfo.GetSington().NowModeInfo = ModeInfo.ModeType.Career;
        // The level is unlocked first because clicking a locked icon only plays a click sound and
        // stays in the select scene, as GarageShopTests shows.
        Main.Sington().GetNowLevelData(n).isunlcok = true;
        Load("SceneSelect");
        // Icons are numbered from zero, so level 1 is LevelIcon0.
        Find("LevelIcon" + (n - 1)).GetComponent<LevelIcon>().OnClick();
        // Three seconds is enough for the in-game scene to finish loading before the test goes on.
        EngineHost.Step(3);
        // Only level 1 opens with a tip, and it must be dismissed before input reaches the bus.
        if (n == 1) Tap();
    }

    // Parks in the given zones (TrailerCenter, StopCenter, DropCenter, FinalPoint), five seconds each.
    static void Park(params string[] zones)
    {
        foreach (string zone in zones)
        {
            // Only enters the zone and never exits it. The five-second step covers the bus's
            // automatic parking and the zone's reaction.
            EngineHost.TriggerEnter(Find(zone), Cube);
            EngineHost.Step(5);
        }
    }

    // ---------- career level ----------

    [Fact]
    public void CareerWin_PaysStarsAndGuideAndSavesProgress()
    {
        StartLevel(1);
        // The guide point is entered first so the win also pays the guide experience, shown as
        // GuideExp 25.
        EngineHost.TriggerEnter(Find<GuidePointNode>().gameObject, Cube);
        Park("TrailerCenter");
        // FinalPoint does not exist yet after only the trailer zone, because the chain of targets
        // has not reached it.
        Assert.Null(Find("FinalPoint"));
        Park("StopCenter", "DropCenter", "FinalPoint");
        Assert.True(Shown("Win/Star1") && Shown("Win/Star2") && Shown("Win/Star3") && Shown("Win/winOver"));
        // Worked numbers: the 15 diamonds plus the starting 10 from DataTests give the 25 checked
        // below. Exp 30 plus guide exp 25 gives 55.
        Assert.Equal(new[] { "15", "30", "25" }, new[] { Txt("Win/Diamond"), Txt("Win/Exp"), Txt("Win/GuideExp") });
        // The win screen freezes time at zero.
        Assert.Equal(0f, Time.timeScale);
        EngineHost.Reset();
        // Three stars are saved for level 1, and winning it unlocks level 2.
        Assert.Equal((25, 55, 3, true), (User.diamond, User.exp, Main.Sington().GetNowLevelData(1).nowStars, Main.Sington().GetNowLevelData(2).isunlcok));
    }

    [Fact]
    public void LastLevelWin_PaysItsReward()
    {
        // Level 3 is the last of the three design levels and has all four zones.
        StartLevel(3);
        Park("TrailerCenter", "StopCenter", "DropCenter", "FinalPoint");
        Assert.True(Shown("Win/winOver"));
        // Worked numbers: 24 diamonds plus the starting 10 gives 34. Exp is 45 with no guide
        // bonus, because the guide point is never entered here.
        Assert.Equal(("24", 34, 45), (Txt("Win/Diamond"), User.diamond, User.exp));
    }

    [Fact]
    public void SlowerReplay_LosesStarsOnTheClockAndPaysOnlyStarsBeyondTheBest()
    {
        // A best of one star is stored before playing, so only the stars beyond it are paid.
        Main.Sington().GetNowLevelData(2).nowStars = 1;
        StartLevel(2);
        Park("TrailerCenter", "StopCenter");
        // The 45 extra seconds run the clock past the two-star limit before the drop.
        EngineHost.Step(45);
        Assert.True(Shown("BestStar1") && !Shown("BestStar2"));
        Assert.Equal("01:20", Txt("BestTime"));
        // The bar shows the remaining share of level 2's 150 seconds, scaled to 0.8. For example,
        // a Rule.time of 60 would give (150 - 60) / 150 * 0.8 = 0.48.
        Assert.Equal((150 - Rule.time) / 150 * 0.8f, Rule.timeFill.maskImage.fillAmount, 2);
        // The depot door stays hidden until the drop.
        Assert.False(Shown("Door"));
        // Level 2's drop opens the depot door and its success node wins the level.
        Park("DropCenter");
        Assert.True(Shown("Door"));
        Assert.True(Shown("Win/Star1") && Shown("Win/Star2") && !Shown("Win/Star3"));
        // Two stars against a best of one. The 6 diamonds match level 2's firdtDiamond of 6 in
        // DataTests, and 10 + 6 gives the 16 checked on the next line.
        Assert.Equal(new[] { "6", "x1    x6", "12" }, new[] { Txt("Win/Diamond"), Txt("Win/DiamondInfo"), Txt("Win/Exp") });
        Assert.Equal((16, 12, 2), (User.diamond, User.exp, Main.Sington().GetNowLevelData(2).nowStars));
        // Level 2 never creates a FinalPoint, because its drop completes the level.
        Assert.Null(Find("FinalPoint"));
    }

    // ---------- trailer hook-up and release ----------

    [Fact]
    public void Trailer_JoinedAtTheHitchThenReleasedInItsZone()
    {
        StartLevel(2);
        var trailer = Find("Trailer").GetComponent<Rigidbody>();
        var joint = trailer.GetComponent<CharacterJoint>();
        var bus = Bus.GetComponent<PartyBus>();
        // The trailer is turned 20 degrees before the hook-up, so the twist limits checked next
        // come from a trailer that is not straight behind the bus.
        trailer.transform.eulerAngles = new Vector3(0, 20, 0);
        Park("TrailerCenter");
        // The hook-up fills both of the bus's trailer references and attaches the joint to the
        // bus's rigidbody.
        Assert.Equal((trailer, trailer.GetComponent<Trailer>(), Bus.GetComponent<Rigidbody>()), (bus.nowConnetBody, bus.nowConnetTrailer, joint.connectedBody));
        Assert.Equal(-10f, joint.lowTwistLimit.limit, 3);
        Assert.Equal(50f, joint.highTwistLimit.limit, 3);
        // The trailer is moved onto the bus's Connect point when it is hooked.
        Assert.Equal(Bus.transform.Find("Connect").position, trailer.transform.position);
        // The trailer stays non-kinematic while hooked, so the joint can pull it.
        Assert.False(trailer.isKinematic);
        // The drop releases the trailer: the joint is detached, the trailer becomes kinematic
        // where it stands, and the bus forgets it.
        Park("StopCenter", "DropCenter");
        Assert.Null(joint.connectedBody);
        Assert.True(trailer.isKinematic);
        Assert.Null(bus.nowConnetBody);
    }

    // ---------- losing a level ----------

    [Fact]
    public void Crash_ShowsTheFailScreenAfterTheDelays()
    {
        StartLevel(2);
        EngineHost.TriggerEnter(Find("DeadZone"), Cube);
        // For 0.9 seconds after the crash nothing changes yet, so timeScale is still 1.
        EngineHost.Step(0.9f);
        Assert.Equal(1f, Time.timeScale);
        EngineHost.Step(1);
        // After about 1.9 seconds the message is shown, time runs at half speed and the camera
        // switches to CarBack.
        Assert.Equal(("Your vehicle crashed!", 0.5f, "CarBack"), (Txt("Info/Text"), Time.timeScale, Rule.followCamera.nowFollowData.name));
        Assert.Null(Find("Canvas/Fail"));
        // The fail canvas appears only about 1.2 seconds after the message. By then time is frozen
        // and the bus is deactivated.
        EngineHost.Step(1.2f);
        Assert.NotNull(Find("Canvas/Fail"));
        Assert.Equal((0f, false), (Time.timeScale, Rule.userCar.gameObject.activeSelf));
    }

    [Fact]
    public void GoodsLost_FailOnlyWhenNotRegainedWithinTheSecond()
    {
        StartLevel(2);
        Park("TrailerCenter");
        var cargo = Find("Cargo");
        var goods = cargo.GetComponent<GoodTriger>().goods.Select(g => g.gameObject).ToArray();
        // Every item of goods enters the cargo area and then leaves it, so the area holds none of
        // them.
        foreach (var g in goods) EngineHost.TriggerEnter(cargo, g);
        foreach (var g in goods) EngineHost.TriggerExit(cargo, g);
        EngineHost.Step(0.5f);
        // One item comes back within half a second, which stops the loss before it can fail the
        // level.
        EngineHost.TriggerEnter(cargo, goods[0]);
        EngineHost.Step(4);
        Assert.Equal(("1/2", false, 1f), (Txt("Goods"), Rule.isFail, Time.timeScale));
        // Once the last item leaves, failure follows after about one second. That is why the check
        // comes after a 1.1-second step.
        EngineHost.TriggerExit(cargo, goods[0]);
        EngineHost.Step(1.1f);
        Assert.Equal(("0/2", true, "All the goods lost!"), (Txt("Goods"), Rule.isFail, Txt("Info/Text")));
        // As with the crash, the fail canvas appears after a further delay.
        EngineHost.Step(2);
        Assert.NotNull(Find("Canvas/Fail"));
    }

    // ---------- in-level controls ----------

    [Fact]
    public void PauseAndCameraButtons_SetTimeScalePanelAndStoredCamera()
    {
        StartLevel(2);
        Rule.ShowPause();
        EngineHost.Frame();
        Assert.Equal((0f, true), (Time.timeScale, Find("Canvas/Pause") != null));
        Rule.HidePause();
        EngineHost.Frame();
        Assert.Equal((1f, false), (Time.timeScale, Find("Canvas/Pause") != null));
        Rule.CameraNextChange();
        EngineHost.Frame();
        // One press moves from camera index 0 to index 1, whose data is named Camera3. The index
        // is saved in PlayerPrefs under NowCamera.
        Assert.Equal(("Camera3", 1), (Rule.followCamera.nowFollowData.name, PlayerPrefs.GetInt("NowCamera")));
        var look = Rule.followCamera.GetData("Camera3");
        // The camera sits at the bus position, raised by Camera3's height and moved back along
        // world z by its distance.
        Assert.Equal(Bus.transform.position + new Vector3(0, look.height, -look.distance), Rule.followCamera.transform.position);
    }

    [Fact]
    public void CameraCycle_CabSwapsToThe3DMapAndWrapsBackOutside()
    {
        StartLevel(2);
        var map3D = Rule.userCarCarMachineCtrl.mini3Dmap;
        var parts = Bus.GetComponent<BusObjects>();
        // Two presses reach camera index 2, the first-person view at the bus's Seat.
        Rule.CameraNextChange();
        Rule.CameraNextChange();
        EngineHost.Step(0.5f);
        Assert.Equal(("FristCamera", Bus.transform.Find("Seat")), (Rule.followCamera.nowFollowData.name, Rule.followCamera.nowFollowData.target));
        // Inside the cab, the interior model replaces the exterior, the flat minimap gives way to
        // the 3D map, and the near clip plane drops to 0.5.
        Assert.Equal((true, false, false, true, 0.5f), (parts.insideBusObject.activeSelf, parts.outsideBusObject.activeSelf, Rule.minimap.gameObject.activeSelf, map3D.gameObject.activeSelf, Camera.main.nearClipPlane));
        Assert.False(Shown("BusInfoShow"));
        // The route dots are moved under the 3D map so they stay visible from the cab.
        Assert.All(Rule.trafficNavitation.targetNavigationList.Single().mapNavigation.dotItems, d => Assert.Same(map3D.transform, d.parent));
        // A third press wraps back to index 0, named Camera1. That restores the outside view, the
        // minimap and a near clip plane of 3.
        Rule.CameraNextChange();
        EngineHost.Step(0.5f);
        Assert.Equal(("Camera1", 0), (Rule.followCamera.nowFollowData.name, PlayerPrefs.GetInt("NowCamera")));
        Assert.Equal((false, true, true, false, 3f), (parts.insideBusObject.activeSelf, parts.outsideBusObject.activeSelf, Rule.minimap.gameObject.activeSelf, map3D.gameObject.activeSelf, Camera.main.nearClipPlane));
        Assert.True(Shown("BusInfoShow"));
    }

    [Fact]
    public void PauseAndCamera_RefusedWhileTheBusParksItself()
    {
        StartLevel(2);
        EngineHost.TriggerEnter(Find("TrailerCenter"), Cube);
        // Half a second after entering the zone, the bus is still parking itself, and both buttons
        // are ignored during that time.
        EngineHost.Step(0.5f);
        Rule.ShowPause();
        Rule.CameraNextChange();
        EngineHost.Frame();
        Assert.Equal((1f, 0), (Time.timeScale, Rule.nowCameraIndex));
        Assert.Null(Find("Canvas/Pause"));
    }

    [Fact]
    public void SkipByAd_PlaysTheNextLevelUnlocked_OrFromTheLastGoesToTheCover()
    {
        StartLevel(2);
        Rule.ShowPause();
        EngineHost.Frame();
        // Skipping from level 2 loads level 3 unlocked in a fresh in-game scene with time running.
        Find("SkipLevel").GetComponent<RewardWatchAdButton>().OnClickWatchVideo();
        EngineHost.Step(2);
        Assert.Equal(("ingame", 3, 3, true, 1f), (Application.loadedLevelName, User.nowlevel, Rule.level, Main.Sington().GetNowLevelData(3).isunlcok, Time.timeScale));
        Rule.ShowPause();
        EngineHost.Frame();
        // Skipping from the last level goes to the Cover scene and leaves nowlevel at 3.
        Find("SkipLevel").GetComponent<RewardWatchAdButton>().OnClickWatchVideo();
        EngineHost.Step(2);
        Assert.Equal(("Cover", 3), (Application.loadedLevelName, User.nowlevel));
    }

    [Fact]
    public void RetryFromPause_ReloadsRunning_NextLevelGoesToTheGarageWithItChosen()
    {
        StartLevel(2);
        var paused = Rule;
        paused.ShowPause();
        // OnReset reloads the level even while paused, and time runs again afterwards.
        paused.OnReset();
        EngineHost.Step(2);
        Assert.Equal(("ingame", 1f, false), (Application.loadedLevelName, Time.timeScale, Rule == paused));
        TimeManager.scale = 0; // as the win screen leaves it
        // OnNextLevel resets the time scale to 1 and opens the garage with level 3 chosen.
        // Main.isBackFromLevel marks the return.
        Rule.OnNextLevel();
        EngineHost.Step(2);
        Assert.Equal(("Garage", 3, true, 1f), (Application.loadedLevelName, User.nowlevel, Main.isBackFromLevel, Time.timeScale));
    }

    // ---------- navigation ----------

    [Fact]
    public void Navigation_RouteDrawnOnTheMinimapAndBusPutBackOnTheRoad()
    {
        StartLevel(2);
        var route = Rule.trafficNavitation.targetNavigationList.Single();
        var target = Find<GetBodyNode>().transform.position;
        // Skip(1) drops the first path point. The rest run from the origin through (0,0,20) to the
        // target node.
        Assert.Equal(new[] { Vector3.zero, new Vector3(0, 0, 20), target }, route.path.Skip(1));
        // There is one dot per path point.
        Assert.Equal(route.path.Count, route.mapNavigation.dotItems.Count);
        Assert.All(route.mapNavigation.dotItems.Concat(route.mapNavigation.straightItems), t => Assert.Same(Rule.minimap.transform, t.parent));
        Assert.All(route.mapNavigation.dotItems.Concat(route.mapNavigation.straightItems), t => Assert.NotNull(t.GetComponent<Image>()));
        // The last dot lies at the target's position converted into minimap coordinates.
        Assert.Equal(Rule.minimap.WorldToMap(target), route.mapNavigation.dotItems.Last().localPosition);
        // Worked case: the bus is at (5,0,10) facing +x. The nearest road point on the segment
        // from the origin to (0,0,20) is (0,0,10), so the bus is put there, lifted to y 0.5 and
        // turned to face along the segment toward +z.
        Bus.transform.position = new Vector3(5, 0, 10);
        Bus.transform.eulerAngles = new Vector3(0, 90, 0);
        Rule.GetNearstPoint();
        Assert.Equal(new Vector3(0, 0.5f, 10), Bus.transform.position);
        Assert.True(Vector3.Angle(Vector3.forward, Bus.transform.forward) < 0.1f);
        // The bus stays kinematic for roughly half a second after being placed, then physics takes
        // over.
        Assert.True(Rule.userCarRigidbody.isKinematic);
        EngineHost.Step(0.6f);
        Assert.False(Rule.userCarRigidbody.isKinematic);
    }

    [Fact]
    public void BackOntoTheRoad_CarriesAHookedTrailerButLeavesADroppedOne()
    {
        StartLevel(2);
        Park("TrailerCenter");
        var trailer = Find("Trailer").transform;
        var body = trailer.GetComponent<Rigidbody>();
        // The bus and the hooked trailer are both shifted 5 units along x, away from the road.
        Bus.transform.position += new Vector3(5, 0, 0);
        trailer.position += new Vector3(5, 0, 0);
        Vector3 hooked = trailer.position;
        Rule.GetNearstPoint();
        // While the bus is placed back on the road, the hooked trailer moves with it, is parented
        // to the bus and held kinematic.
        Assert.Equal((hooked - new Vector3(5, 0, 0), Bus.transform, true), (trailer.position, trailer.parent, body.isKinematic));
        EngineHost.Step(0.6f);
        // After 0.6 seconds the trailer is detached from the bus again and becomes dynamic.
        Assert.Equal(((Transform)null, false), (trailer.parent, body.isKinematic));
        Park("StopCenter", "DropCenter");
        Vector3 dropped = trailer.position;
        // Once dropped, the trailer stays where it is, unparented and kinematic, when the bus is
        // placed back on the road.
        Bus.transform.position += new Vector3(5, 0, 0);
        Rule.GetNearstPoint();
        EngineHost.Step(0.6f);
        Assert.Equal((dropped, (Transform)null, true), (trailer.position, trailer.parent, body.isKinematic));
    }

    [Fact]
    public void NextTarget_ReplacesTheRouteAndTheArrowPointsAtIt()
    {
        StartLevel(2);
        var first = Rule.trafficNavitation.targetNavigationList.Single();
        Park("TrailerCenter");
        var stop = Find<ParkCarNode>().transform;
        // Hooking the trailer swaps the single route for one that leads to the ParkCarNode.
        Assert.Same(stop, Rule.trafficNavitation.targetNavigationList.Single().to);
        // The old route's dots and lines are deactivated, not removed.
        Assert.All(first.mapNavigation.dotItems.Concat(first.mapNavigation.straightItems), t => Assert.False(t.gameObject.activeSelf));
        var arrow = Bus.GetComponentInChildren<MissionArrow>().transform;
        Vector3 way = stop.position - arrow.position, ahead = arrow.forward;
        // Heights are zeroed so only the arrow's horizontal heading is compared with the direction
        // to the stop.
        way.y = ahead.y = 0;
        Assert.True(Vector3.Angle(way, ahead) < 1);
        Assert.Equal(Vector3.one, arrow.localScale);
    }

    // ---------- park wait bar ----------

    [Fact]
    public void RestStop_PausesTimeFillsTheBarThenResumesTheClockMovedOn()
    {
        StartLevel(2);
        var clock = TimeSystem.GetSingle();
        EngineHost.TriggerEnter(Find("RestStop"), Cube);
        // After 1.5 seconds in the rest stop, time is frozen, the game clock is stopped and the
        // bar is half full. The bar keeps filling while timeScale is 0, and the full wait takes
        // about three seconds.
        EngineHost.Step(1.5f);
        double paused = clock.nowTime;
        Assert.Equal((0f, true), (Time.timeScale, clock.isStop));
        Assert.Equal(0.5f, Find<ParkInfo>().bar.fillAmount, 1);
        EngineHost.Step(1.6f);
        Assert.Null(Find<ParkInfo>());
        Assert.Equal((1f, false), (Time.timeScale, clock.isStop));
        // The game clock jumps 8 hours (28800) when the wait ends, with 60 allowed on top for the
        // running clock.
        Assert.InRange(clock.nowTime - paused, 8 * 3600, 8 * 3600 + 60);
    }

    [Fact]
    public void RestStop_SkipResumesAtOnceAndWaitsAgainOnlyAfterLeaving()
    {
        StartLevel(2);
        var rest = Find("RestStop");
        var clock = TimeSystem.GetSingle();
        EngineHost.TriggerEnter(rest, Cube);
        EngineHost.Step(0.5f);
        double paused = clock.nowTime;
        // Skipping ends the wait at once and still moves the clock on by 8 hours.
        Find<ParkInfo>().SkipButtonSuccess();
        EngineHost.Step(1);
        Assert.Null(Find<ParkInfo>());
        Assert.Equal(1f, Time.timeScale);
        Assert.InRange(clock.nowTime - paused, 8 * 3600, 8 * 3600 + 120);
        // The stop waits again only after the bus has left the zone and entered it anew.
        EngineHost.TriggerExit(rest, Cube);
        EngineHost.TriggerEnter(rest, Cube);
        EngineHost.Frame();
        Assert.Equal((0f, true), (Time.timeScale, Find<ParkInfo>() != null));
    }

    [Fact]
    public void RestStop_WaitsAgainForTheNewBusAfterAReset()
    {
        StartLevel(2);
        EngineHost.TriggerEnter(Find("RestStop"), Cube);
        EngineHost.Step(3.5f);
        // After a reset the new bus triggers a fresh wait at the same stop.
        Rule.OnReset();
        EngineHost.Step(2);
        EngineHost.TriggerEnter(Find("RestStop"), Cube);
        EngineHost.Frame();
        Assert.Equal((0f, true), (Time.timeScale, Find<ParkInfo>() != null));
    }

    [Fact]
    public void TimedParkBar_PausesAfterHalfASecondAndResumesWhenFull()
    {
        StartLevel(2);
        var bar = ((GameObject)Object.Instantiate(Resources.Load("ParkInfo"))).GetComponent<ParkInfo>();
        // A two-second bar leaves time running for its first half second and pauses it after that.
        bar.SetStartByTime(2);
        EngineHost.Step(0.4f);
        Assert.Equal(1f, Time.timeScale);
        EngineHost.Step(0.6f);
        Assert.Equal(0f, Time.timeScale);
        // At one second the bar is half full, so it fills across the whole two seconds.
        Assert.Equal(0.5f, bar.bar.fillAmount, 1);
        EngineHost.Step(1.1f);
        Assert.Equal((1f, (ParkInfo)null), (Time.timeScale, Find<ParkInfo>()));
        ((GameObject)Object.Instantiate(Resources.Load("ParkInfo"))).GetComponent<ParkInfo>().SetStartByTime(0.2f);
        EngineHost.Step(1f);
        Assert.Equal((1f, (ParkInfo)null), (Time.timeScale, Find<ParkInfo>()));
    }

    // ---------- getting on and off ----------

    sealed class Ear : MonoBehaviour
    {
        public readonly List<string> heard = new List<string>();
        void RideCar(NotificationCenter.Notification n) => heard.Add(n.name);
        void UnRideCar(NotificationCenter.Notification n) => heard.Add(n.name);
    }

    [Fact]
    public void GettingOffAndOn_CarUsableOrNotAtFullBlack()
    {
        StartLevel(2);
        var car = Bus.GetComponent<VehicleController>();
        var ear = Bus.AddComponent<Ear>();
        NotificationCenter.DefaultCenter.AddObserver(ear, "RideCar");
        NotificationCenter.DefaultCenter.AddObserver(ear, "UnRideCar");
        // Pressing C away from the door does nothing, so the car stays usable.
        EngineHost.PressKey(KeyCode.C);
        EngineHost.Step(1.1f);
        Assert.True(car.isCanUse);
        EngineHost.TriggerEnter(Bus.transform.Find("Door").gameObject, Cube);
        EngineHost.PressKey(KeyCode.C);
        // With the door touched, the car is still usable at 0.9 seconds and is disabled by 1.1
        // seconds, when UnRideCar is posted.
        EngineHost.Step(0.9f);
        Assert.True(car.isCanUse);
        EngineHost.Step(0.2f);
        Assert.Equal((false, "UnRideCar"), (car.isCanUse, ear.heard.Last()));
        EngineHost.Step(1);
        // V gets back on: after 1.1 seconds the car is usable again and RideCar was the last
        // notification.
        EngineHost.PressKey(KeyCode.V);
        EngineHost.Step(1.1f);
        Assert.Equal((true, "RideCar"), (car.isCanUse, ear.heard.Last()));
    }
}
