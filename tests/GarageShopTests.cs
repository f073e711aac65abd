/*
 * Checks level select, the garage and its unlock dialogs, shop cells, rewarded and interstitial
 * ads, and timed special offers through the scenes' own handlers. Click finds a public method by
 * name on the target's components, invokes it and runs one frame, much like a button press.
 * Console output is captured into log so ad output can be counted, and Dispose restores it.
 * SDKManager.PayBilling and SDKManager.RewardAdReady decide whether purchases and ads succeed.
 */
using System.Linq;
using System.Reflection;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Tests of level select, garage, shop cells, ads and special offers.</summary>
public class GarageShopTests : World
{
    readonly System.IO.StringWriter log = new System.IO.StringWriter();
    readonly System.IO.TextWriter console = System.Console.Out;
    /// <summary>
    /// Console output is redirected for the test's lifetime so interstitial messages can be
    /// counted.
    /// </summary>
    public GarageShopTests() => System.Console.SetOut(log);
    public override void Dispose() { System.Console.SetOut(console); base.Dispose(); }

    // A button wired to a method of the object's components, as the example's click.
    static void Click(Component target, string method)
    {
        // Components are searched in order and the first one with a public parameterless method of
        // that name is invoked. The test fails if none has one.
        foreach (var c in target.GetComponents<Component>())
        {
            var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, null, System.Type.EmptyTypes, null);
            if (m != null) { m.Invoke(c, null); EngineHost.Frame(); return; }
        }
        Assert.Fail(target.name + " has no " + method);
    }
    /// <summary>
    /// Goes through the transform, which is itself a Component, so all components on the object are
    /// searched.
    /// </summary>
    static void Click(string name, string method) => Click(Find(name).transform, method);

    static LevelIcon Icon(int i) => Find("LevelIcon" + i).GetComponent<LevelIcon>();
    static ItemView View(string row, int i) => Find(row).GetComponent<ViewRoot>().itemAll[i];
    static ItemBuyButton Cell(string list, int i) => Find(list).GetComponent<ItemListCtrl>().list[i].GetComponent<ItemBuyButton>();
    /// <summary>
    /// The bus colour is read from the _Color property of its body material.
    /// </summary>
    static Color BusColor => Find<PartyBus>().body.GetColor("_Color");

    // ---- level select ----

    [Fact]
    public void LevelGridShowsLocksAndStarsAndStartsTheChosenLevel()
    {
        Main.Sington().GetNowLevelData(1).nowStars = 2;
        Main.Sington().GetNowLevelData(2).isunlcok = true;
        Load("SceneSelect");
        // Level 1 is always open and level 2 was unlocked above, so only the third icon shows a
        // lock.
        Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => Icon(i).islock));
        // Level 1's two saved stars light its first two star images.
        Assert.Equal(new[] { true, true, false }, Icon(0).stars.Select(s => s.enabled));
        Assert.True(Icon(2).lockimage.enabled);
        Assert.Equal("2", Icon(1).levelText.text);
        Click(Icon(1), "OnClick");
        EngineHost.Step(1.5f);
        Assert.Equal(2, User.nowlevel);
        Assert.Equal("ingame", Application.loadedLevelName);
        // Level 2 runs in the in-game scene with its Level2 prefab instantiated.
        Assert.Equal("Level2(Clone)", Find<MissionHandle>().name);
    }

    [Fact]
    public void LockedLevelOnlyClicksAndUnlockAllNeedsThePurchase()
    {
        Load("SceneSelect");
        // A locked icon only plays the click sound, and the level and scene stay the same.
        Click(Icon(2), "OnClick");
        EngineHost.Step(1f);
        Assert.Contains("Menu_Click01", MasterAudio.PlayedSounds);
        Assert.Equal(1, User.nowlevel);
        Assert.Equal("SceneSelect", Application.loadedLevelName);

        // Without paid billing the purchase dialog opens and nothing is unlocked.
        Click("LevelSelect", "UnlockAllLevelClicked");
        Assert.True(Icon(2).islock);
        Assert.False(Main.Sington().GetNowLevelData(3).isunlcok);
        Assert.NotNull(Find("UnlockAll"));
        // The example's click reaches no SDK callback: only paid billing calls BuySucceeded.
        Assert.False(Program.Click(Find("LevelSelect"), "BuySucceeded", new string[0]));
        Assert.False(Main.Sington().GetNowLevelData(3).isunlcok);

        // With paid billing the same click unlocks all three levels and closes the dialog.
        SDKManager.PayBilling = true;
        Click("LevelSelect", "UnlockAllLevelClicked");
        Assert.All(Enumerable.Range(0, 3), i => Assert.False(Icon(i).islock));
        Assert.True(Main.Sington().GetNowLevelData(3).isunlcok);
        Assert.Null(Find("UnlockAll"));
    }

    // ---- garage ----

    [Fact]
    public void GarageBuysAPaintWithCashAndPutsItOnTheBus()
    {
        Load("Garage");
        Assert.Equal(Color.white, BusColor);
        Assert.Equal(100, Find<RCCCarControllerV2>().maxspeed);
        var dots = Find("CarDots").GetComponent<PagePoint>().points;
        Assert.Equal(new[] { "chosen", "otherLocked" }, dots.Select(d => d.sprite.name));
        // Worked numbers: paint2 costs 200, so buying it leaves 1000 - 200 = 800 and makes it the
        // car's paint.
        Click(View("PaintRow", 1), "OnClick");
        Assert.Equal("200", Txt("UnlockWindow/Price"));
        Click("UnlockDialog", "OnBuyClick");
        Assert.Equal(800, User.money);
        Assert.True(Data<GDEItemData>("paint2").isunlcok);
        Assert.Equal("paint2", Data<GDECarData>("car1").nowpaint.Key);
        Assert.False(View("PaintRow", 1).lockObj.activeSelf);
        // The purchase is saved: after a restart the in-game bus is red.
        Restart();
        Load("ingame", 2f);
        Assert.Equal(Color.red, BusColor);
    }

    [Fact]
    public void LockedItemOnlyPreviewsAndShortCashLeadsToTheShop()
    {
        User.money = 100;
        Load("Garage");
        // A locked paint is put on the bus as a preview even when it cannot be bought.
        Click(View("PaintRow", 1), "OnClick");
        Assert.Equal(Color.red, BusColor);
        // With 100 against a price of 200 the purchase is refused and the shortfall message offers
        // the shop.
        Click("UnlockDialog", "OnBuyClick");
        Assert.Equal(100, User.money);
        Assert.False(Data<GDEItemData>("paint2").isunlcok);
        Assert.Equal("Not enough cash!\nDo you wanna buy some?", Txt("InfoPanel/Info"));
        // OK opens the shop on its cash page with the cash tab chosen.
        Click("InfoWindow", "OnOk");
        EngineHost.Step(0.5f);
        Assert.True(Shown("Shop"));
        Assert.NotNull(Find("Shop/CashPage"));
        Assert.Null(Find("Shop/ItemsPage"));
        Assert.True(Find("CashTab").GetComponent<ThreeStateButton>().IsChoosed);
        // Reloading the garage drops the preview and brings back the saved paint1.
        Load("Garage");
        Assert.Equal(Color.white, BusColor);
        Assert.Equal("paint1", Data<GDECarData>("car1").nowpaint.Key);
    }

    [Fact]
    public void ImageIsPaidInDiamondsAndAShortfallOnlyNotifies()
    {
        User.diamond = 4;
        Load("Garage");
        Click(View("ImageRow", 1), "OnClick");
        var body = Find<PartyBus>().body;
        // Previewing image2 sets it as the detail texture and clears the main texture.
        Assert.Equal(("image2", (Texture)null), (body.GetTexture("_Detail").name, body.GetTexture("_MainTex")));
        Click("UnlockDialog", "OnBuyClick");
        // Short of diamonds, the dialog only informs and has no cancel button.
        Assert.Equal("Not enough diamond!", Txt("InfoPanel/Info"));
        Assert.Null(Find("InfoPanel/Cancel"));
        Assert.False(Data<GDEItemData>("image2").isunlcok);
        User.diamond = 10;
        Click(View("ImageRow", 1), "OnClick");
        Click("UnlockDialog", "OnBuyClick");
        // Worked numbers: the image costs 5 diamonds, so 10 becomes 5, and coins are not touched.
        Assert.Equal(5, User.diamond);
        Assert.Equal(1000, User.money);
        Assert.Equal("image2", Data<GDECarData>("car1").nowimage.Key);
    }

    [Fact]
    public void AnAdUnlocksForFreeAndNoAdShowsTheNoAdDialog()
    {
        Load("Garage");
        Click(View("WheelRow", 1), "OnClick");
        // Watching an ad unlocks the wheel without spending coins and puts its material on the
        // front-left wheel.
        Click("UnlockDialog", "OnWatchClick");
        Assert.Equal(1000, User.money);
        Assert.Equal("wheel2", Data<GDECarData>("car1").nowwheel.Key);
        Assert.Equal("wheel_2", Find("Bus/WheelFL").GetComponent<MeshRenderer>().sharedMaterial.name);
        // With no ad ready the watch button opens the no-ad dialog instead.
        SDKManager.RewardAdReady = false;
        Click(View("PaintRow", 1), "OnClick");
        Click("UnlockDialog", "OnWatchClick");
        Assert.NotNull(Find("NoAdDialog"));
        Assert.False(Data<GDEItemData>("paint2").isunlcok);
    }

    [Fact]
    public void ArrowsStepThroughTheCarsAndAnUnlockedOneBecomesTheUsersCar()
    {
        Load("Garage");
        // The paint cell and the paint row show the same item, so buying through the cell unlocks
        // the row's view too.
        Click(Cell("PaintCells", 1), "OnClick");
        Click("UnlockDialog", "OnBuyClick");
        Assert.False(View("PaintRow", 1).lockObj.activeSelf);
        // Browsing to the locked second car marks its dot as chosen and locked but leaves the
        // user's car as it was.
        Click("Garage", "NextCar");
        Assert.Equal("chosenLocked", Find("CarDots").GetComponent<PagePoint>().points[1].sprite.name);
        Assert.Equal("car1", User.nowcar);
        Click("Garage", "PreviousCar");
        Find<SpecialOffserScroll>().RewardItem(null, Data<GDEUnLockItemData>("UnlockCar2"));
        // The arrows wrap around with two cars: from the first car, PreviousCar goes to car2,
        // which has just been unlocked and so becomes the user's car.
        Click("Garage", "PreviousCar");
        Assert.Equal("car2", User.nowcar);
        Assert.True(View("PaintRow", 0).selected.activeSelf);
        Assert.Equal(Color.white, BusColor);
        Assert.Equal("Speed 120/200", Txt("Speed/Value"));
        Load("ingame", 2f);
        Assert.Equal("car2", Find<PartyBus>().CarName);
    }

    [Fact]
    public void ACarWithFewerItemsHidesTheRowsLeftoverViews()
    {
        var car2 = Data<GDECarData>("car2");
        // Car2's paint list is cut to one entry and saved back.
        car2.paint_list.RemoveAt(1);
        car2.Set_paint_list();
        Load("Garage");
        Click("Garage", "NextCar");
        // The row hides views beyond that car's item count and shows them again for car1.
        Assert.Equal((true, false), (View("PaintRow", 0).selected.activeSelf, View("PaintRow", 1).gameObject.activeSelf));
        Click("Garage", "PreviousCar");
        Assert.True(View("PaintRow", 1).gameObject.activeSelf);
    }

    // ---- shop cells ----

    [Fact]
    public void ShopCellsAreLaidOutBoughtAndApplied()
    {
        Load("Garage");
        var list = Find("PaintCells").GetComponent<ItemListCtrl>();
        Assert.Equal(new Vector2(200, 100), list.plane.sizeDelta);
        Assert.Equal(new[] { 50f, 109.5f }, list.list.Select(c => c.GetComponent<RectTransform>().anchoredPosition.x));
        // The cell shows the item's price, the same 200 used by the unlock dialog.
        Assert.Equal("200", Cell("PaintCells", 1).needmoney.text);
        Click(Cell("PaintCells", 1), "OnClick");
        Click("UnlockDialog", "OnBuyClick");
        Assert.Equal(800, User.money);
        Assert.False(Cell("PaintCells", 1).carlock.gameObject.activeSelf);
        Assert.Equal("paint2", Data<GDECarData>("car1").nowpaint.Key);
        Assert.Equal(Color.red, BusColor);
    }

    [Fact]
    public void ShopCellShortfallLeadsToTheShopAndARefreshRebuildsTheCells()
    {
        User.money = 299;
        Load("Garage");
        var cells = Find("WheelCells").GetComponent<ItemListCtrl>();
        Click(Cell("WheelCells", 1), "OnClick");
        Click("UnlockDialog", "OnBuyClick");
        Assert.Equal(299, User.money);
        // A refused purchase leaves the cell locked.
        Assert.True(Cell("WheelCells", 1).carlock.gameObject.activeSelf);
        Click("InfoWindow", "OnOk");
        Assert.True(Find("CashTab").GetComponent<ThreeStateButton>().IsChoosed);
        // The FreashPage notification rebuilds the list. The count includes inactive cells because
        // of the true argument.
        NotificationCenter.DefaultCenter.PostNotification(null, "FreashPage");
        EngineHost.Frame();
        Assert.Equal(3, cells.plane.GetComponentsInChildren<ItemBuyButton>(true).Length);
    }

    // ---- ads ----

    [Fact]
    public void FreeCoinsAdAddsCoins_TheCooldownAfterTheThirdViewOutlivesARestartAndEnds()
    {
        Load("Garage");
        // Each rewarded view adds 1000 coins.
        Click("FreeCoins", "OnWatchVideo");
        Assert.Equal(2000, User.money);
        Assert.True(Shown("WatchAd"));
        Click("FreeCoins", "OnWatchVideo");
        Click("FreeCoins", "OnWatchVideo");
        Assert.Equal(4000, User.money);
        // After the third view the button turns into a ten-minute wait.
        Assert.True(Shown("Wait"));
        Assert.False(Shown("WatchAd"));
        Assert.Equal("10", Txt("Wait/Minutes"));
        Restart();
        Load("Garage");
        Assert.True(Shown("Wait"));
        Assert.Equal("10", Txt("Wait/Minutes"));
        // Moving LastReTime back 601 seconds, one second past ten minutes, ends the cooldown when
        // the garage loads again.
        PlayerPrefs.SetString("LastReTime", "" + (double.Parse(PlayerPrefs.GetString("LastReTime")) - 601));
        Load("Garage");
        Assert.True(Shown("WatchAd"));
        Assert.False(Shown("Wait"));
        // A single view after the cooldown does not start another wait.
        Click("FreeCoins", "OnWatchVideo");
        EngineHost.Frame();
        Assert.True(Shown("WatchAd"));
    }

    [Fact]
    public void NoAdReadyShowsNoAdAndPaysNothingUntilOneIsReady()
    {
        SDKManager.RewardAdReady = false;
        Load("Garage");
        Assert.True(Shown("NoAdToWatch"));
        // Without a ready ad the button under NoRewardAd is absent, and watching pays nothing.
        Assert.Null(Find("NoRewardAd/Button"));
        Click("FreeCoins", "OnWatchVideo");
        Assert.Equal(1000, User.money);
        SDKManager.RewardAdReady = true;
        // Once an ad is ready, the next frame shows the watch button again.
        EngineHost.Frame();
        Assert.True(Shown("WatchAd"));
        Assert.NotNull(Find("NoRewardAd/Button"));
    }

    [Fact]
    public void LevelStartAndPauseShowInterstitialsAndTheSkipAdButtonFollowsTheAdState()
    {
        Load("ingame", 2f);
        Click("GameRule", "ShowPause");
        Assert.NotNull(Find("SkipLevel/Available"));
        // Split yields one more piece than there are matches, so the count is 2: one interstitial
        // at level start and one on pause.
        Assert.Equal(2, log.ToString().Split("interstitial shown (InterstitialAd)").Length - 1);
        SDKManager.RewardAdReady = false;
        EngineHost.Frame();
        // The skip button loses its Available child and shows the novideo sprite when no ad is
        // ready.
        Assert.Null(Find("SkipLevel/Available"));
        Assert.Equal("novideo", Find("SkipLevel").GetComponent<Image>().sprite.name);
        Click("SkipLevel", "OnClickWatchVideo");
        Assert.NotNull(Find("NoAdDialog"));
        Assert.Equal(1, User.nowlevel);
    }

    // ---- special offers ----

    [Fact]
    public void SpecialOfferShowsItsPricesAndABoughtOfferRewardsItsItems()
    {
        Load("Garage");
        Click("Offer", "showSpecialOfferItems");
        EngineHost.Step(0.5f);
        Assert.True(Shown("OfferItems"));
        Assert.Equal(new[] { "1000 coins", "Bus 2" }, new[] { Txt("Layout2/Item1"), Txt("Layout2/Item2") });
        Assert.Null(Find("Layout1"));
        Assert.Equal("$2.98", Txt("OldPrice"));
        Assert.Equal("67%", Txt("Discount"));
        Assert.Equal("$0.99", Txt("OfferBuy/Price"));
        // Without paid billing, buying the offer changes nothing.
        Click("OfferBuy", "OnBuyClick");
        Assert.Equal(1000, User.money);
        SDKManager.PayBilling = true;
        Click("OfferBuy", "OnBuyClick");
        // A paid offer adds its 1000 coins, unlocks car2 and sells out UnlockCar2.
        Assert.Equal(2000, User.money);
        Assert.True(Data<GDECarData>("car2").isunlcok);
        Assert.Equal(0, Data<GDEUnLockItemData>("UnlockCar2").goodCount);
        // Once its car is sold, the offer shows its other layout with 5000 coins, the tab hides
        // and a countdown to the next offer starts.
        Assert.Equal("5000 coins", Txt("Layout1/Item1"));
        Assert.Null(Find("OfferTab"));
        Assert.Equal("00:04:59", Txt("NextOffer"));
    }

    [Fact]
    public void AnOfferEndingWhileItsTabIsChosenGoesBackToTheCashPage()
    {
        // One-second fixed steps keep the long waits below short.
        Time.fixedDeltaTime = 1f;
        Load("Garage");
        Find("OfferTab").GetComponent<Button>().OnPointerClick(null);
        EngineHost.Step(0.5f);
        Assert.True(Shown("Shop"));
        Assert.NotNull(Find("Shop/OfferPage"));
        Assert.Null(Find("Shop/CashPage"));
        // When the offer ends while its tab is chosen, the shop falls back to the cash tab and
        // page.
        EngineHost.Step(181f);
        Assert.True(Find("CashTab").GetComponent<ThreeStateButton>().IsChoosed);
        Assert.NotNull(Find("Shop/CashPage"));
        Assert.Null(Find("Shop/OfferPage"));
    }

    [Fact]
    public void OfferRotationKeepsItsPhaseWrapsAroundAndSkipsASoldOutOffer()
    {
        Time.fixedDeltaTime = 1f;
        Load("Garage");
        // After 181 seconds the offer rotates to offer2 and its tab stays hidden at first.
        EngineHost.Step(181f);
        Assert.Equal("offer2", Find<SpecialOffserScroll>().currentOffsetData.Key);
        Assert.Null(Find("OfferTab"));
        // Reloading the garage keeps the rotation's phase, not restarting it.
        Load("Garage");
        Assert.Equal("offer2", Find<SpecialOffserScroll>().currentOffsetData.Key);
        Assert.Null(Find("OfferTab"));
        EngineHost.Step(60f);
        Assert.NotNull(Find("OfferTab"));
        // Another 121 seconds wraps the rotation back to offer1.
        EngineHost.Step(121f);
        Assert.Equal("offer1", Find<SpecialOffserScroll>().currentOffsetData.Key);
        // With UnlockCar2 already sold, offer1 shows its 5000-coin layout.
        Main.SellUnlockItems(Data<GDEUnLockItemData>("UnlockCar2"));
        Click("Offer", "showSpecialOfferItems");
        Assert.Equal("5000 coins", Txt("Layout1/Item1"));
    }

    [Fact]
    public void WithNoOfferAvailableTheOfferTabStaysHidden()
    {
        // With both offers unavailable, no offer tab appears.
        Data<GDESpecialOfferData>("offer1").available = false;
        Data<GDESpecialOfferData>("offer2").available = false;
        Load("Garage");
        Assert.Null(Find("OfferTab"));
    }
}
