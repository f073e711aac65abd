// The scenes and prefabs the game's code loads, built in code (Unity would load them from its assets):
// each holds just the objects, components, names, tags and references the scripts look up or are handed.
// Register() hands them to the engine stand-in's host side; the example and the tests both use it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CnControls;
using FluffyUnderware.Curvy;
using GameDataEditor;
using milaTor.Widget;
using UnityStandardAssets._2D;
using UnityStandardAssets.Copy._2D;
using Object = UnityEngine.Object;

/// <summary>
/// Nothing is built at registration: each scene and prefab is handed to EngineHost as a builder
/// method. The scene builders create their objects as new roots, and the prefab builders return
/// their root object.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program's load command checks against this list. It holds the six scenes that Register hands
    /// to EngineHost.
    /// </summary>
    public static readonly string[] Names = { "Cover", "SceneSelect", "Garage", "Loading", "ingame", "scene1" };

    /// <summary>
    /// Registers every scene and prefab; needs EngineHost.ResourcesFolder set (the car and level
    /// records decide which Bus/ and Level/ prefabs exist).
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("Cover", Cover);
        EngineHost.RegisterScene("SceneSelect", SceneSelect);
        EngineHost.RegisterScene("Garage", Garage);
        EngineHost.RegisterScene("Loading", LoadingScene);
        EngineHost.RegisterScene("ingame", Ingame);
        EngineHost.RegisterScene("scene1", Scene1);
        // Makes one bus prefab per Car key, so a key k becomes "Bus/k". The foreach variable is a
        // fresh copy in each pass, so every lambda keeps its own key.
        foreach (string key in Main.Sington().GetKeysBySchema("Car"))
            EngineHost.RegisterPrefab("Bus/" + key, () => Bus(key));
        foreach (string key in Main.Sington().GetKeysBySchema("LevelData"))
        {
            // The first five characters are dropped and the rest is parsed, so "Level3" gives 3
            // and the prefab "Level/Level3". A key whose remainder is not a number throws and
            // stops Register.
            int n = int.Parse(key.Remove(0, 5));
            EngineHost.RegisterPrefab("Level/Level" + n, () => Level(n));
        }
        EngineHost.RegisterPrefab("Level/FreeMode", FreeMode);
        EngineHost.RegisterPrefab("Level/MissionModel", MissionModel);
        EngineHost.RegisterPrefab("ParkInfo", ParkBar);
        EngineHost.RegisterPrefab("Skin/Tree", () => Skin("Tree"));
        EngineHost.RegisterPrefab("Skin/House", () => Skin("House"));
        // 0Road tiles can lead straight on or turn, while 90Road tiles only turn (see RoadData).
        EngineHost.RegisterPrefab("RoadMapData/0Road", () => RoadData("0Road", false));
        EngineHost.RegisterPrefab("RoadMapData/90Road", () => RoadData("90Road", true));
        // This path matches the perfabPath of Cover's widget database entry.
        EngineHost.RegisterPrefab("UI/DailyPanel", DailyPanel);
    }

    // ---------- building blocks ----------

    static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        // Passing false keeps local values, so the localPosition set next is relative to the
        // parent.
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// The component gets a new object of its own named name, not the parent.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) where T : Component
        => Go(name, parent, x, y, z).AddComponent<T>();

    /// <summary>
    /// Hiding by SetActive(false) takes the object out of Program's Find, which sees active objects
    /// only.
    /// </summary>
    static GameObject Hidden(GameObject g) { g.SetActive(false); return g; }

    static GameObject Ui(string name, GameObject parent)
    {
        var g = Go(name, parent);
        // Cells, the page selector and the radio bars read this RectTransform back with
        // GetComponent.
        g.AddComponent<RectTransform>();
        return g;
    }

    // A UI panel (a UITween known by its name): shown at scale one, hidden at scale zero.
    static GameObject Panel(GameObject parent, string name, bool shown = true)
    {
        var g = Ui(name, parent);
        g.AddComponent<UITween>();
        // Scale zero hides the panel from Click and Show. The panel stays active, so Find still
        // reaches it.
        if (!shown) g.transform.localScale = Vector3.zero;
        return g;
    }

    static Text Label(GameObject parent, string name, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    static Image Img(GameObject parent, string name) => Add<Image>(name, parent);

    /// <summary>
    /// The BoxCollider goes on the component's own object, making it a zone that the enter and exit
    /// commands can name.
    /// </summary>
    static T Trigger<T>(string name, GameObject parent, float x = 0, float y = 0, float z = 0) where T : Component
    {
        var c = Add<T>(name, parent, x, y, z);
        c.gameObject.AddComponent<BoxCollider>();
        return c;
    }

    /// <summary>
    /// Nodes sit at ground height under the handle, positioned on x and z only.
    /// </summary>
    static T Node<T>(GameObject handle, string name, float x, float z) where T : MissionNode
        => Add<T>(name, handle, x, 0, z);

    // A parking zone: its center trigger counts the car's ParkCube; the park bar comes from Resources.
    static ParkArea Area(GameObject parent, string name, string center)
    {
        var area = Add<ParkArea>(name, parent);
        // The center trigger is a child of the area, and parkinfo is the ParkInfo prefab
        // registered from ParkBar.
        area.center = Trigger<ParkTriger>(center, area.gameObject);
        area.parkinfo = Resources.Load<GameObject>("ParkInfo");
        return area;
    }

    // The fade every scene change and the getting on and off go through; it and the sound objects live across scenes.
    static void Fade()
    {
        // If FadeEffect.fadeEffect is already set, nothing is built, so MasterAudio and
        // PlaylistController are not made again on a later scene load.
        if (FadeEffect.fadeEffect != null) return;
        var fade = Add<FadeEffect>("Fade");
        fade.img = Img(fade.gameObject, "Black");
        // The fade starts as fully transparent black.
        fade.img.color = new Color(0, 0, 0, 0);
        fade.needTime = 0.5f;
        Add<DontDestroy>("MasterAudio");
        Add<Dontde>("PlaylistController");
    }

    /// <summary>
    /// Sprites(3) gives sprite0, sprite1 and sprite2, with names only.
    /// </summary>
    static Sprite[] Sprites(int n) => Enumerable.Range(0, n).Select(i => new Sprite { name = "sprite" + i }).ToArray();

    static GameObject NoAdDialog(GameObject ui) => Panel(ui, "NoAdDialog").AddComponent<noad_dialog>().gameObject;

    // ---------- scenes ----------

    static void Cover()
    {
        Fade();
        var ui = Go("Canvas");
        var helpButton = Add<UITBtnTrigger>("HelpButton", ui);
        // HelpButton and CloseHelp both carry the id "Help", which is also the hidden panel's
        // name. CloseHelp sets useShow to false.
        helpButton.ids = new[] { "Help" };
        helpButton.gameObject.AddComponent<MasterAudioPlaySound>().audioGroupName = "Menu_Click01";
        var help = Panel(ui, "Help", false);
        help.AddComponent<HelpCtrl>();
        var close = Add<UITBtnTrigger>("CloseHelp", help);
        close.useShow = false;
        close.ids = new[] { "Help" };
        var widgets = Add<WidgetManager>("Widgets", ui);
        widgets.database = ScriptableObject.CreateInstance<WidgetDatabase>();
        // The database is made in code with a single entry. Its perfabPath is the UI/DailyPanel
        // prefab from Register.
        widgets.database.Add(new WidgetData { Id = WidgetName.DailyPanel, perfabPath = "UI/DailyPanel", dialogWidget = true });
        // A tip popup: its confirm button runs the action a caller gives it, its close button removes it.
        var tip = Panel(ui, "TipPopup").AddComponent<TipShow>();
        tip.targetButton = Add<Button>("Ok", tip.gameObject);
        tip.destroyButton = Add<Button>("Close", tip.gameObject);
    }

    static void SceneSelect()
    {
        var ui = Go("Canvas");
        var panel = Panel(ui, "LevelSelect");
        var select = panel.AddComponent<LevelSelect>();
        select.unlockAllLevelKey = "UnlockAllLevels";
        var content = Ui("Levels", panel);
        // One LevelIcon object under Levels serves as the template. The maker receives it as its
        // icon.
        var icon = Ui("LevelIcon", content);
        var li = icon.AddComponent<LevelIcon>();
        li.levelImg = icon.AddComponent<Image>();
        li.levelText = Label(icon, "Number");
        li.unlockText = Label(icon, "LockedNumber");
        li.lockimage = Img(icon, "Lock");
        li.stars = new[] { Img(icon, "Star1"), Img(icon, "Star2"), Img(icon, "Star3") };
        li.unlockImage = new Sprite { name = "unlocked" };
        li.lockImage = new Sprite { name = "locked" };
        select.maker = Add<LevelListMaker>("Maker", panel);
        select.maker.icon = icon;
        var pages = Add<SelectType1>("Pages", panel);
        pages.content = content.GetComponent<RectTransform>();
        // The page dots point at the same SelectType1 that scrolls the Levels content.
        Ui("PageDots", panel).AddComponent<PagePoint1>().selector = pages;
        select.allLevelButton = Ui("UnlockAll", panel);
    }

    static void LoadingScene()
    {
        Add<Loading>("Loading");
        var panel = Panel(Go("Canvas"), "LoadingPanel");
        var tip = Label(panel, "Tip");
        tip.gameObject.AddComponent<ChangeText>().strs = new[] { "Tip: park slowly, the bar fills while the bus stands still.", "Tip: more stars for a faster park." };
        // The fill image is on the same object and starts empty, with a target of 1 and a change
        // speed of 5.
        var bar = Img(panel, "Bar").gameObject.AddComponent<FillLerp>();
        bar.image = bar.GetComponent<Image>();
        bar.image.fillAmount = 0;
        bar.targetValue = 1;
        bar.changeSpeed = 5;
        // A 2D runner to play while loading, with its camera following it.
        var runner = Add<Platformer2DUserControl>("Runner");
        runner.gameObject.AddComponent<Rigidbody2D>();
        // The camera is a child of the runner, 10 units behind it on z.
        Add<Camera>("Camera2D", runner.gameObject, 0, 0, -10).gameObject.AddComponent<Camera2DFollow>().target = runner.transform;
    }

    static void Garage()
    {
        Fade();
        var garage = Add<Garage>("Garage");
        foreach (string key in Main.Sington().GetKeysBySchema("Car"))
        {
            // Every copy is renamed "Bus", so all the garage's buses share one name. Find reaches
            // the second as "Bus#2".
            var bus = (GameObject)Object.Instantiate(Resources.Load<GameObject>("Bus/" + key));
            bus.name = "Bus";
            // The arrow that Bus builds is removed at once. The true argument finds it even under
            // an inactive parent.
            Object.DestroyImmediate(bus.GetComponentInChildren<MissionArrow>(true).gameObject);
            garage.buses.Add(bus);
        }
        for (int i = 0; i < 3; i++)
            Add<ItemSkin>(i < 2 ? "Tree" : "House", null, -10 + i * 10, 0, 15).type = i < 2 ? "Tree" : "House";

        var ui = Go("Canvas");
        var top = Panel(ui, "TopBar");
        var bar = top.AddComponent<TopBarW>();
        bar.moneyText = Label(top, "Money");
        bar.diamondText = Label(top, "Diamond");
        // Select passes each tab its index, so Cash, Items and Offer call OnPageClick with 0, 1
        // and 2. Each tab gets three icon sprites.
        var tabs = new[] { "CashTab", "ItemsTab", "OfferTab" }.Select((n, i) => { var b = Img(top, n).gameObject.AddComponent<ThreeStateButton>(); b.icons = Sprites(3);
            b.gameObject.AddComponent<Button>().onClick.AddListener(() => bar.OnPageClick(i)); return b; }).ToList();
        var offerTimer = Label(tabs[2].gameObject, "OfferTime");

        var detail = Panel(ui, "CarDetail");
        garage.viewRoots = new List<ViewRoot> { Row(detail, "Paint", ViewRoot.ItemType.paint, ItemView.ItemType.paint),
            Row(detail, "Wheel", ViewRoot.ItemType.wheel, ItemView.ItemType.wheel), Row(detail, "Image", ViewRoot.ItemType.image, ItemView.ItemType.image) };
        var dots = Ui("CarDots", detail).AddComponent<PagePoint>();
        dots.choosePoint = new Sprite { name = "chosen" };
        dots.chooselockCarPoint = new Sprite { name = "chosenLocked" };
        dots.noChoosePoint = new Sprite { name = "other" };
        dots.noChoosePoint2 = new Sprite { name = "otherLocked" };
        // The chained assignment sets garage.speed and the local speed at the same time.
        var speed = garage.speed = Ui("Speed", detail).AddComponent<PropertyDisplayer>();
        speed.headerStr = "Speed ";
        speed.trailStr = "/{0}";
        speed.fullValue = 200;
        speed.currentInfoText = Label(speed.gameObject, "Value");
        speed.current = Ui("Bar", speed.gameObject).AddComponent<ProcessBar>();
        speed.current.slotImage = Img(speed.current.gameObject, "Fill");
        var noReward = Ui("NoRewardAd", detail).AddComponent<NoRewardAnimation>();
        noReward.norewardButton = Add<Button>("Button", noReward.gameObject);

        // The shop starts at scale zero, so it stays active but is not on show.
        var shop = Panel(ui, "Shop", false);
        var cash = Ui("CashPage", shop);
        var ad = Ui("FreeCoins", cash).AddComponent<ShopWacthAd>();
        // The Watch button sits inside the WatchAd panel and calls the ad's OnWatchVideo.
        // NoAdToWatch and the Wait panel start at scale zero.
        Add<Button>("Watch", Panel(cash, "WatchAd")).onClick.AddListener(ad.OnWatchVideo);
        Panel(cash, "NoAdToWatch", false);
        ad.text = Label(Panel(cash, "Wait", false), "Minutes");
        var items = Ui("ItemsPage", shop);
        garage.paintCells = Cells(items, "Paint", ItemBuyButton.ItemType.paint);
        garage.wheelCells = Cells(items, "Wheel", ItemBuyButton.ItemType.wheel);
        var offerPage = Ui("OfferPage", shop);
        // pages and pageButtons use the same order as the tabs, so index i of OnPageClick names
        // both a page and its tab.
        bar.pages = new List<GameObject> { cash, items, offerPage };
        bar.pageButtons = tabs;
        Offer(offerPage, tabs[2].gameObject, offerTimer, Ui("OfferTimer2", top));

        var unlock = Add<WatchAdToUnlockItem>("UnlockDialog");
        // These windows are inactive rather than scaled to zero, so Find can reach them only after
        // the game activates them.
        unlock.window = Hidden(Panel(ui, "UnlockWindow"));
        unlock.infoText = Label(unlock.window, "Info");
        unlock.priceText = Label(unlock.window, "Price");
        unlock.noAdDialog = NoAdDialog(ui);
        var info = Add<InfoWindowsCtrl>("InfoWindow");
        info.window = Hidden(Panel(ui, "InfoPanel"));
        info.infoText = Label(info.window, "Info");
        info.cancelButton = Go("Cancel", info.window);
    }

    // One detail row (ViewRoot) of the current car's paints, wheels or images, from a cell template.
    static ViewRoot Row(GameObject parent, string name, ViewRoot.ItemType type, ItemView.ItemType viewType)
    {
        var row = Ui(name + "Row", parent).AddComponent<ViewRoot>();
        row.itemType = type;
        // itemAll starts empty. The item template is a child of the row itself.
        row.defaultChooseUnlockItem = false;
        row.itemAll = new List<ItemView>();
        var item = Ui(name + "Item", row.gameObject);
        var view = item.AddComponent<ItemView>();
        view.type = viewType;
        view.view = Img(item, "Icon");
        view.lockObj = Label(item, "Lock", "locked").gameObject;
        view.selected = Label(item, "Selected", "chosen").gameObject;
        row.itemPrefab = item;
        return row;
    }

    // A shop row (ItemListCtrl) of buy cells laid out on its plane.
    static ItemListCtrl Cells(GameObject parent, string name, ItemBuyButton.ItemType type)
    {
        var list = Ui(name + "Cells", parent).AddComponent<ItemListCtrl>();
        list.plane = Ui("Plane", list.gameObject).GetComponent<RectTransform>();
        // The cell template sits under the plane, and copyobj points to it.
        var cell = Ui(name + "Cell", list.plane.gameObject);
        var buy = cell.AddComponent<ItemBuyButton>();
        buy.type = type;
        buy.button = cell.AddComponent<Image>();
        buy.paintColor = Img(cell, "Color");
        buy.carlock = Img(cell, "Lock");
        buy.needmoney = Label(cell, "Price");
        list.copyobj = cell;
        return list;
    }

    // The special offer: timers, the item layouts for one to three items, prices and the buy panel.
    // The component sits on the shop, which stays active, so it runs whatever page is shown.
    static void Offer(GameObject page, GameObject tab, Text tabTime, GameObject timer2)
    {
        // page's parent is Shop, so the component goes on a new "Offer" object beside the pages
        // rather than inside OfferPage.
        var offer = Ui("Offer", page.transform.parent.gameObject).AddComponent<SpecialOffserScroll>();
        offer.analyticsKeyWord = "Special Offer";
        offer.specialTimerRoot = tab;
        offer.specialTimerRoot2 = timer2;
        offer.waitingTimeRemain = Label(page, "NextOffer");
        var panel = Panel(page, "OfferItems", false);
        offer.specialItemsPanelRoot = panel;
        // The remaining time is shown in two places: on the Offer tab and inside the items panel.
        offer.showingTimeRemains = new List<Text> { tabTime, Label(panel, "TimeLeft") };
        offer.oldPrice = Label(panel, "OldPrice");
        offer.persentPrice = Label(panel, "Discount");
        offer.unlockPanel = Ui("OfferBuy", panel).AddComponent<UnlockTypePanel>();
        offer.unlockPanel.priceText = Label(offer.unlockPanel.gameObject, "Price");
        // Layout n has n icons, n - 1 plus signs and always three item texts. Layout2, for
        // example, holds Icon1, Icon2, Plus1 and Item1 to Item3.
        for (int n = 1; n <= 3; n++)
        {
            var root = Ui("Layout" + n, panel);
            offer.layouts.Add(new SpecialOffserScroll.ItemsLayout
            {
                layoutRoot = root,
                iconImages = Enumerable.Range(1, n).Select(i => { var g = Img(root, "Icon" + i).gameObject; return g.AddComponent<ImageSpriteSizeSetter>(); }).ToList(),
                itemConnectors = Enumerable.Range(1, n - 1).Select(i => Go("Plus" + i, root)).ToList(),
                itemTexts = Enumerable.Range(1, 3).Select(i => Label(root, "Item" + i)).ToList(),
            });
        }
        // The offers' icons (offer1's items, offer2's pack) are twice as wide as high, so ImageSpriteSizeSetter fits them to 100x50.
        foreach (var icon in new[] { "coin", "car2", "offer2" }) Resources.Load<Sprite>("Icon/" + icon).rect = new Rect { width = 200, height = 100 };
    }

    static void Ingame()
    {
        Fade();
        var rule = Add<CarParkGameRule>("GameRule");
        rule.loadScenename = "scene1";
        // These are camera names held as strings, while the screenshot camera list is left empty.
        rule.cameraList = new[] { "Camera1", "Camera3", "FristCamera" };
        rule.cameraListShoot = new Camera[0];
        rule.careerModeMusicname = "Career";
        rule.freeModeMusicname = "Free";
        rule.missionModeMusicname = "Mission";
        // The main camera starts at (0, 5, -12) and carries the MainCamera tag.
        var cam = Add<Camera>("Main Camera", null, 0, 5, -12);
        cam.gameObject.tag = "MainCamera";
        rule.followCamera = cam.gameObject.AddComponent<SmoothFollow>();
        cam.gameObject.AddComponent<CarBackCameraDeal>();

        var ui = Go("Canvas");
        var hud = Panel(ui, "BusInfoShow");
        rule.minimap = Ui("MiniMap", hud).AddComponent<MiniMap>();
        rule.minimap.scale = 0.5f;
        // The route drawn on the minimap, pieces copied from its straight and dot templates.
        var nav = Add<TrafficNavigation>("Navigation", hud);
        // The route templates are inactive, so only copies made from them appear.
        nav.mapNavigationPathConfigure.straightItem = Hidden(Img(nav.gameObject, "NavStraight").gameObject);
        nav.mapNavigationPathConfigure.dotItem = Hidden(Img(nav.gameObject, "NavDot").gameObject);
        rule.timeFill = TimeBar(hud, "TimeBar");
        rule.screenShootButton = Add<Button>("Screenshot", hud);
        var uiCtrl = rule.uiCtrl = Add<CarParkUICtrl>("UICtrl");
        uiCtrl.bestTime = Label(hud, "BestTime");
        uiCtrl.goodText = Label(hud, "Goods");
        for (int i = 1; i <= 3; i++)
            Panel(hud, "BestStar" + i, false);
        var cab = Ui("Cab", ui);
        rule.timeFill2 = TimeBar(cab, "TimeBar2");
        var controls = Ui("Controls", cab).AddComponent<CarControlUI>();
        // The button controls start shown, while SteeringWheel and Tilt start inactive.
        controls.contrls = new[] { Ui("Buttons", controls.gameObject), Hidden(Ui("SteeringWheel", controls.gameObject)), Hidden(Ui("Tilt", controls.gameObject)) };
        var gear = Ui("Gear", cab).AddComponent<DirCtrl>();
        gear.button = Ui("Pedal", gear.gameObject).AddComponent<DpadAxis>();
        // The D and R buttons each get two icon sprites.
        gear.dButton = TwoState(gear.gameObject, "D");
        gear.rButton = TwoState(gear.gameObject, "R");
        var radio = Ui("Radio", cab).AddComponent<CarInsideRadio>();
        radio.bars = Enumerable.Range(1, 3).Select(i => Ui("Bar" + i, radio.gameObject).GetComponent<RectTransform>()).ToArray();
        Panel(ui, "Door", false);

        // Win, Fail, Pause, Result, Info and Reward are all inactive until the game shows them.
        var win = uiCtrl.winPanel = Hidden(Panel(ui, "Win"));
        uiCtrl.winDiamond = Label(win, "Diamond");
        uiCtrl.winDiamondInfo = Label(win, "DiamondInfo");
        uiCtrl.winExp = Label(win, "Exp");
        uiCtrl.winExpInfo = Label(win, "ExpInfo");
        uiCtrl.winGuideExp = Label(win, "GuideExp");
        uiCtrl.winGuideInfo = Label(win, "GuideInfo");
        foreach (var name in new[] { "Star1", "Star2", "Star3", "winOver", "RateOver", "RateOverContinue" })
            Panel(win, name, false);
        uiCtrl.failPanel = Hidden(Panel(ui, "Fail"));
        // The chained assignment also sets uiCtrl.pausePanel, so the skip-level button lives
        // inside the pause panel.
        var skip = Ui("SkipLevel", uiCtrl.pausePanel = Hidden(Panel(ui, "Pause")));
        var adButton = skip.AddComponent<RewardWatchAdButton>();
        adButton.adStateAvailableText = Label(skip, "Available", "Skip this level: watch a video");
        adButton.adStateNoAvailableText = Label(skip, "NotAvailable", "No video to skip with");
        adButton.adStateImage = skip.AddComponent<Image>();
        adButton.availableSprite = new Sprite { name = "video" };
        adButton.noAvailableSprite = new Sprite { name = "novideo" };
        adButton.noad_dialog = NoAdDialog(ui);
        skip.AddComponent<WatchADsToSkipLevel>().watchADToSkipLevel = adButton;
        var result = uiCtrl.resultPanel = Hidden(Panel(ui, "Result"));
        uiCtrl.resultGuides = Label(result, "Guides");
        uiCtrl.resultPerGuide = Label(result, "PerGuide");
        uiCtrl.resultTotal = Label(result, "Diamonds");
        uiCtrl.resultExp = Label(result, "Exp");
        uiCtrl.resultMoney = Label(result, "Money");
        uiCtrl.infoPanel = Hidden(Panel(ui, "Info"));
        uiCtrl.infoPanel.AddComponent<GameObjectSet>();
        uiCtrl.infoText = Label(uiCtrl.infoPanel, "Text");
        uiCtrl.rewardPanel = Hidden(Panel(ui, "Reward"));
        uiCtrl.rewardText = Label(uiCtrl.rewardPanel, "Text");
        uiCtrl.guideText = Label(uiCtrl.rewardPanel, "Guides");

        var missions = rule.missionUI = Add<MissionUIManager>("MissionUI");
        missions.panel = Hidden(Panel(ui, "MissionPanel"));
        missions.titleText = Label(missions.panel, "Title");
        missions.listRoot = Ui("List", missions.panel).transform;
        // The mission row template is inactive and holds a Button and a Text child named Text.
        missions.itemTemplate = Hidden(Ui("Mission", missions.listRoot.gameObject));
        missions.itemTemplate.AddComponent<Button>();
        Label(missions.itemTemplate, "Text");

        // The final parking point, shown once every stop's passengers are on board.
        rule.finalPoint = Hidden(Trigger<EndTriger>("FinalPoint", null, 0, 0, 60).gameObject);
        rule.finalPoint.AddComponent<MiniPointInMap>();
    }

    static FillImage TimeBar(GameObject parent, string name)
    {
        var fill = Ui(name, parent).AddComponent<FillImage>();
        fill.maskImage = fill.gameObject.AddComponent<Image>();
        return fill;
    }

    static TwoStateButton TwoState(GameObject parent, string name)
    {
        var b = Img(parent, name).gameObject.AddComponent<TwoStateButton>();
        b.icons = Sprites(2);
        return b;
    }

    // The world, loaded additively beside a level and kept (SceneItem): roads, day time.
    static void Scene1()
    {
        var root = Go("scene1");
        var item = root.AddComponent<SceneItem>();
        // sceneName repeats the scene's registered name, "scene1".
        item.sceneName = "scene1";
        var roads = Go("Roads", root);
        // Control points are named CP0, CP1 and onward in the order given. MainRoad runs along z
        // from -30 to 70. Ring is the only closed spline.
        Road(roads, "MainRoad", false, new Vector3(0, 0, -30), new Vector3(0, 0, 0), new Vector3(0, 0, 20), new Vector3(0, 0, 40), new Vector3(0, 0, 70));
        Road(roads, "CrossRoad", false, new Vector3(-40, 0, 20), new Vector3(-20, 0, 20), new Vector3(0.5f, 0, 20), new Vector3(20, 0, 20), new Vector3(40, 0, 40));
        Road(roads, "Ring", true, new Vector3(40, 0, 40.5f), new Vector3(40, 0, 80), new Vector3(0.5f, 0, 70));

        var day = Go("DayTime", root);
        var system = day.AddComponent<LanvozaDayTimeSystem>();
        day.AddComponent<DayTimeSystemClock>();
        system.sun = Add<Light>("Sun", day, 0, 50, 0);
        system.skyBox = new Material { name = "Sky" };
        system.water = new Material { name = "Water" };
        // Sunny runs at full light. Rain runs at half light and carries an inactive RainEffect.
        system.datas = new List<DayTimeData> { Weather("Sunny", system, null, 1f), Weather("Rain", system, Hidden(Go("RainEffect", day)), 0.5f) };
        Add<TimeSystem>("TimeSystem", root);

        var map = Add<Map>("Map", root);
        for (int i = 0; i < 4; i++)
            Go(i.ToString(), map.gameObject);
        // The rest stop is a trigger zone at (-20, 0, 20).
        Trigger<SavePoint>("RestStop", root, -20, 0, 20);
        var lamp = Add<LampCull>("Lamp", root, 5, 0, 5);
        lamp.light = Add<Projector>("Glow", lamp.gameObject);
        Add<Light>("PartyLight", root, -5, 3, 0).gameObject.AddComponent<LightChange>();
        var beacon = Add<MeshRenderer>("Beacon", root, 0, 0, 75);
        beacon.material = new Material { name = "Beacon" };
        beacon.gameObject.AddComponent<Pai>();
    }

    static void Road(GameObject parent, string name, bool closed, params Vector3[] points)
    {
        var spline = Add<CurvySpline>(name, parent);
        spline.Closed = closed;
        for (int i = 0; i < points.Length; i++)
            Add<CurvySplineSegment>("CP" + i, spline.gameObject, points[i].x, points[i].y, points[i].z);
    }

    // A weather's day: keys at dawn, noon, dusk and midnight, set as the editor does (sun, then SetData).
    static DayTimeData Weather(string name, LanvozaDayTimeSystem system, GameObject effect, float light)
    {
        var data = new DayTimeData { name = name, specialWeatherEffect = effect };
        // Each key gives a time, a colour and an intensity. Midnight (0 and 24) is dim blue, dawn
        // and dusk are orange, and noon is white at full intensity.
        var keys = new[] { (0f, new Color(0.1f, 0.1f, 0.3f), 0.1f), (6f, new Color(1f, 0.6f, 0.4f), 0.6f), (12f, Color.white, 1f), (18f, new Color(1f, 0.5f, 0.3f), 0.6f), (24f, new Color(0.1f, 0.1f, 0.3f), 0.1f) };
        foreach (var (time, color, intensity) in keys)
        {
            // SetData reads the sun as it stands, so the sun is set before each call. For Rain at
            // noon, colour becomes white × 0.5 (alpha included) and intensity 0.5, while
            // shadowStrength stays 1 because it is not scaled by light.
            system.sun.color = color * light;
            system.sun.intensity = intensity * light;
            system.sun.shadowStrength = intensity;
            // The extra colours are half the key colour and a colour 30% of the way from blue
            // toward the key colour.
            data.SetData(time, system.sun, system.skyBox, color, intensity, color * 0.5f, Color.Lerp(Color.blue, color, 0.3f));
        }
        // Adds one range: timeRange 6 to 18 with angleLimit 0 to 180.
        data.sunAngleRanges.Add(new SunLightDirectionRange { timeRange = new Vector2(6, 18), angleLimit = new Vector2(0, 180) });
        return data;
    }

    // ---------- prefabs ----------

    // A bus of the Car record key: body, the ParkCube the zones count, the hook-up point, cab and maps.
    static GameObject Bus(string key)
    {
        var bus = Go("Bus");
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<RCCCarControllerV2>();
        bus.AddComponent<VehicleController>();
        var look = bus.AddComponent<PartyBus>();
        look.CarName = key;
        look.body = new Material { name = key + "Body" };
        look.wheel = new Material { name = key + "Wheel" };
        GDECarData car;
        Main.Sington().GetGameDate().TryGetCustom(key, out car);
        // Six characters are dropped from each wheel resource name, and the largest remaining
        // number is the count of wheel kinds. If "wheel_3" is the highest, meshes and materials
        // wheel_1 to wheel_3 are made, however many entries the list has.
        int kinds = car.wheel_list.Max(w => int.Parse(w.resouce.Remove(0, 6)));
        look.wheelMeshes = Enumerable.Range(1, kinds).Select(i => new Mesh { name = "wheel_" + i }).ToList();
        look.wheelMaterial = Enumerable.Range(1, kinds).Select(i => new Material { name = "wheel_" + i }).ToList();
        // The four wheel objects, FL, FR, RL and RR, each get a MeshFilter and a MeshRenderer.
        look.wheels = new[] { "FL", "FR", "RL", "RR" }.Select(n => { var w = Go("Wheel" + n, bus); w.AddComponent<MeshFilter>(); w.AddComponent<MeshRenderer>(); return w; }).ToArray();
        var parts = bus.AddComponent<BusObjects>();
        parts.outsideBusObject = Go("Outside", bus);
        // The cab interior starts inactive, and the 3D minimap inside it is also made inactive
        // itself.
        parts.insideBusObject = Hidden(Go("Inside", bus));
        var map3D = Add<MiniMap>("Map3D", parts.insideBusObject, 0, 1.5f, 2);
        map3D.flat = true;
        map3D.scale = 0.01f;
        Hidden(map3D.gameObject);
        bus.AddComponent<CarMachineCtrl>().mini3Dmap = map3D;
        Add<Animator>("Driver", parts.insideBusObject).gameObject.AddComponent<DriverMan>();
        // The Player-tagged collider is the part of the bus that the parking zones count.
        Add<BoxCollider>("ParkCube", bus).gameObject.tag = "Player";
        // The hook-up point sits 6 units behind the bus.
        Go("Connect", bus, 0, 0, -6);
        Go("All Audio Sources", bus);
        var cabCamera = bus.AddComponent<OverrideLanvozaCamera>();
        cabCamera.cameraTarget = Go("Seat", bus, 0, 2, 3).transform;
        cabCamera.cameraData = new SmoothFollowData("FristCamera", 0.1f, 0, Vector3.zero, 0, 20);
        Add<MissionArrow>("Arrow", bus, 0, 4, 0).target = bus.transform;
        Add<FixToTarget>("Shadow", bus).target = bus.transform;
        // The door trigger points back to its bus.
        Trigger<GoUpTriger>("Door", bus, 1.5f, 0, 3).car = bus;
        return bus;
    }

    // A career level: its mission node chain under a MissionHandle, a trailer, a stop with
    // passengers (tagged MissionPoint; level 2's has none), the trailer's drop zone, a bonus guide
    // point and a dead zone.
    static GameObject Level(int n)
    {
        var level = Go("Level" + n);
        var handle = level.AddComponent<MissionHandle>();
        level.AddComponent<LevelEditor>();
        var start = Node<SetCarPositionNode>(level, "Start", 0, -10);
        start.view = Go("StartMark", start.gameObject);
        handle.firstNode = start;

        var bonus = Guide(Node<GuidePointNode>(level, "Bonus", -20, 20));
        // The trailer node moves with the level number, so level 3 places it at z 13.
        var get = Hitch(Node<GetBodyNode>(level, "GetTrailer", 0, 10 + n));

        var stop = Node<ParkCarNode>(level, "BusStop", 20, 20);
        stop.parckAre = Area(stop.gameObject, "StopArea", "StopCenter");
        // For every level except 2, the stop is tagged MissionPoint and gets two passengers
        // standing 4 units to its side.
        if (n != 2)
        {
            stop.parckAre.gameObject.tag = "MissionPoint";
            stop.parckAre.gameObject.AddComponent<BusStop>().people = new[] { Go("Passenger1", stop.parckAre.gameObject, 4, 0, 1), Go("Passenger2", stop.parckAre.gameObject, 4, 0, -1) };
        }
        stop.endPosition = Go("StopEnd", stop.gameObject);

        var drop = Drop(Node<UnlockBodyNode>(level, "DropTrailer", 0, 40));

        // Start leads to Bonus and GetTrailer, with Tip put first on level 1. GetTrailer leads to
        // BusStop, and BusStop leads to DropTrailer. DropTrailer is given next nodes only on level
        // 2.
        var next = new List<MissionNode> { bonus, get };
        if (n == 1)
        {
            // The tip node stands at the same spot as Start.
            var tip = Node<TipNode>(level, "Tip", 0, -10);
            tip.tip = Panel(tip.gameObject, "TipPanel");
            next.Insert(0, tip);
        }
        start.nextNodes = next.ToArray();
        get.nextNodes = new MissionNode[] { stop };
        stop.nextNodes = new MissionNode[] { drop };
        if (n == 2)
        {
            // Level 2 ends at the depot: after the drop its door opens and the level is won there,
            // so its stop takes no passengers and the final point never shows.
            var door = Node<DoorNode>(level, "DepotDoor", 0, 45);
            var pass = Node<NoUseNode>(level, "Pass", 0, 45);
            var success = Node<SuccessNode>(level, "Success", 0, 45);
            drop.nextNodes = new MissionNode[] { door };
            door.nextNodes = new MissionNode[] { pass };
            pass.nextNodes = new MissionNode[] { success };
        }
        Trigger<DeadZone>("DeadZone", level, 30, 0, -20);
        return level;
    }

    // Taking a trailer: its zone, which hooks the trailer on, and the two end marks.
    static GetBodyNode Hitch(GetBodyNode get)
    {
        var g = get.gameObject;
        get.parkAre = Area(g, "TrailerArea", "TrailerCenter");
        get.endPosition1 = Go("TrailerEnd1", g, 0, 0, 2);
        get.endPosition2 = Go("TrailerEnd2", g);
        // The trailer is built under the node, 8 units behind it. The trailer zone's
        // ConnectBodyToTruck holds it as its body.
        get.parkAre.gameObject.AddComponent<ConnectBodyToTruck>().body = Trailer(g);
        return get;
    }

    // Dropping it: its zone and end mark.
    static UnlockBodyNode Drop(UnlockBodyNode drop)
    {
        drop.parckAre = Area(drop.gameObject, "DropArea", "DropCenter");
        drop.endPosition = Go("DropEnd", drop.gameObject);
        return drop;
    }

    // A guide point: its view (turned to the camera), its trigger, its minimap point and its reward.
    static GuidePointNode Guide(GuidePointNode node)
    {
        node.view = Add<FaceCamera>("View", node.gameObject).gameObject;
        node.gameObject.AddComponent<BoxCollider>();
        var point = node.gameObject.AddComponent<MiniPointInMap>();
        // The minimap point starts disabled and is handed to GuideNodeReward.
        point.enabled = false;
        node.gameObject.AddComponent<GuideNodeReward>().MiniPointInMap = point;
        return node;
    }

    // A trailer body (kinematic until hooked on) with its goods in the cargo trigger.
    static GameObject Trailer(GameObject parent)
    {
        var trailer = Go("Trailer", parent, 0, 0, -8);
        // The trailer is kinematic until it is hooked on. The joint's twist is limited to between
        // -30 and 30.
        trailer.AddComponent<Rigidbody>().isKinematic = true;
        var joint = trailer.AddComponent<CharacterJoint>();
        joint.lowTwistLimit = new SoftJointLimit { limit = -30 };
        joint.highTwistLimit = new SoftJointLimit { limit = 30 };
        trailer.AddComponent<Trailer>();
        var cargo = Trigger<GoodTriger>("Cargo", trailer);
        // Two rigidbody goods, each with its own collider, sit inside the cargo trigger at z 1 and
        // -1.
        cargo.goods = new[] { Trigger<Rigidbody>("good", trailer, 0, 1, 1).transform, Trigger<Rigidbody>("good", trailer, 0, 1, -1).transform };
        return trailer;
    }

    static GameObject FreeMode()
    {
        var free = Go("FreeMode");
        var handle = free.AddComponent<MissionHandle>();
        // The start point is a plain SetCarPosition component, not a node in the chain.
        Add<SetCarPosition>("StartPoint", free, 0, 0, -10);
        GuidePointNode previous = null;
        var places = new[] { new Vector3(0, 0, 20), new Vector3(20, 0, 20), new Vector3(40, 0, 40) };
        for (int i = 0; i < places.Length; i++)
        {
            var guide = Guide(Node<GuidePointNode>(free, "Guide" + (i + 1), places[i].x, places[i].z));
            // The three guides form a chain, Guide1 to Guide2 to Guide3, with Guide1 as the first
            // node. Guide3 has no next node.
            if (previous == null) handle.firstNode = guide;
            else previous.nextNodes = new MissionNode[] { guide };
            previous = guide;
        }
        return free;
    }

    // Mission mode: the two mission points of the data, and the trailer and stop a taken mission copies.
    static GameObject MissionModel()
    {
        var model = Go("MissionModel");
        var manager = model.AddComponent<MissionManager>();
        // Port stands at (-40, 20) and Farm at (40, 40). Each has its trailer spot 6 units toward
        // +x and its completion spot 6 units toward -x.
        foreach (var (name, x, z) in new[] { ("Port", -40f, 20f), ("Farm", 40f, 40f) })
        {
            var point = Trigger<MissionPoint>(name, model, x, 0, z);
            point.pointName = name;
            point.savePosition = Go("TrailPosition", point.gameObject, 6, 0, 0);
            point.completePosition = Go("CompletePosition", point.gameObject, -6, 0, 0);
        }
        // The templates are inactive objects built by Hitch and Drop, so they carry the same zones
        // and marks as a career level's trailer and drop.
        manager.trailerTemplate = Hitch(Hidden(Go("MissionTrailer", model)).AddComponent<GetBodyNode>()).gameObject;
        manager.stopTemplate = Drop(Hidden(Go("MissionStop", model)).AddComponent<UnlockBodyNode>()).gameObject;
        return model;
    }

    // The park bar: fills while the bus stands in a zone, or through a rest stop's wait.
    static GameObject ParkBar()
    {
        // The park bar is built as its own root, shown at scale one.
        var bar = Panel(null, "ParkInfo");
        var info = bar.AddComponent<ParkInfo>();
        info.bar = Img(bar, "Bar");
        return bar;
    }

    // Four looks (one per map variant, SceneChanger.index) of a roadside item.
    static GameObject Skin(string type)
    {
        var skin = Go(type + "Skin").AddComponent<ItemSkin>();
        skin.type = type;
        // This builds four members, each holding two objects. For Tree these run from Tree0a and
        // Tree0b to Tree3a and Tree3b.
        skin.skinList = Enumerable.Range(0, 4).Select(i => new ItemSkinMember
        {
            skinList = new[] { Go(type + i + "a", skin.gameObject), Go(type + i + "b", skin.gameObject) },
        }).ToArray();
        return skin.gameObject;
    }

    // Road tile exits: entering along a direction, a tile leads on straight (0Road) or turns (both).
    static GameObject RoadData(string name, bool is90)
    {
        var map = Go(name).AddComponent<Map>();
        // Directions are numbered 0 up (+y), 1 right, 2 down and 3 left, and the output rotation
        // is 90 degrees per step.
        var dirs = new[] { new Vector2(0, 1), new Vector2(1, 0), new Vector2(0, -1), new Vector2(-1, 0) };
        map.mapDatas = Enumerable.Range(0, 4).Select(i =>
        {
            // Exits are the entry index plus 1 and 3 for 90Road, plus 0 as well for 0Road, taken
            // mod 4. Entering 0Road along direction 3 gives exits 3, 0 and 2, with rotations 270,
            // 0 and 180.
            var exits = (is90 ? new[] { 1, 3 } : new[] { 0, 1, 3 }).Select(t => (i + t) % 4).ToArray();
            return new MapData { inMap = dirs[i], outRotate = exits.Select(e => 90f * e).ToArray(), outMap = exits.Select(e => dirs[e]).ToArray() };
        }).ToArray();
        return map.gameObject;
    }

    static GameObject DailyPanel()
    {
        // The daily panel is a shown panel carrying a Widget, for the WidgetManager's DailyPanel
        // entry.
        var panel = Panel(null, "DailyPanel");
        panel.AddComponent<Widget>();
        return panel;
    }
}
