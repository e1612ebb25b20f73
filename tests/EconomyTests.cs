// Coins, diamonds, energy, store, purchases, exchange, ads, settings and the main menu,
// through Boot and the real scripts, with the screens and popups built as their scenes hold them.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Most tests begin at Menu or Launch.Game; the ones that seed prefs first call Host.Reset, then
/// set keys, then launch with keepPrefs so the game reads the seeded values.
/// </summary>
public class EconomyTests
{
    /// <summary>Boots and runs the splash until the main menu scene is open.</summary>
    static GameObject Menu(bool keepPrefs = false)
    {
        // Thirty-one frames of 0.1 s advance the game clock by 3.1 s, which the summary above ties
        // to reaching the main menu.
        var main = Launch.Game(keepPrefs);
        Host.Frame(0.1f, 31);
        return main;
    }

    /// <summary>
    /// The new child is parented after creation; SetParent keeps its world position, so a child
    /// made at the origin under a parent at the origin stays at zero locally.
    /// </summary>
    static T Ui<T>(GameObject parent, string name) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Only live objects match, so a popup that was destroyed or deactivated gives null, which is
    /// how the tests check that a popup closed.
    /// </summary>
    static GameObject Find(string tag) => GameObject.FindGameObjectWithTag(tag);

    /// <summary>PrevDatee keeps whole seconds: starting early in a second keeps the seconds to the next point whole.</summary>
    static void EarlyInSecond()
    {
        int ms = DateTime.Now.Millisecond;
        // Sleeping 1010 minus the current millisecond lands about 10 ms into the next second; for
        // example at 650 ms it sleeps 360 ms and wakes near 10 ms. Up to 200 ms it is already
        // early enough.
        if (ms > 200) Thread.Sleep(1010 - ms);
    }

    static ExchangePopup Exchange()
    {
        var go = new GameObject("ExchangePopup") { tag = "ExchangePopup" };
        var ex = go.AddComponent<ExchangePopup>();
        ex.CoinText = Ui<Text>(go, "Coins");
        ex.DiamondIF = Ui<InputField>(go, "Diamonds");
        return ex;
    }

    static GameObject StorePrefab()
    {
        var go = new GameObject("StorePopup") { tag = "StorePopup" };
        var store = go.AddComponent<StorePopupController>();
        // Each public Text field of the controller gets its own child Text, started at "-", so a
        // later empty or changed value shows the controller wrote to it.
        foreach (var f in typeof(StorePopupController).GetFields().Where(f => f.FieldType == typeof(Text)))
        {
            var text = Ui<Text>(go, f.Name);
            text.text = "-";
            f.SetValue(store, text);
        }
        // The store gets its own exchange popup template, which GoExchange opens in the store
        // test.
        store.Exchange = Host.Prefab(Exchange().gameObject);
        return Host.Prefab(go);
    }

    static SettingsPopupController Settings()
    {
        var go = new GameObject("SettingsPopup") { tag = "SettingsPopup" };
        var s = go.AddComponent<SettingsPopupController>();
        s.MusicVolumeObject = Ui<Slider>(go, "Music").gameObject;
        s.SoundVolumeObject = Ui<Slider>(go, "Sound").gameObject;
        s.BloodObject = Ui<Slider>(go, "Blood").gameObject;
        return s;
    }

    /// <summary>
    /// Builds the main menu with its animator, both popup templates and the sensitivity slider,
    /// wired as the scene wires them; the closing frame lets the scripts start up, after which the
    /// slider shows the saved sensitivity.
    /// </summary>
    static MainMenuController MainMenu()
    {
        var go = new GameObject("MainMenu");
        var menu = go.AddComponent<MainMenuController>();
        menu.BottomMenuAC = Ui<Animator>(go, "BottomMenu");
        menu.SettingsPopup = Host.Prefab(Settings().gameObject);
        menu.StorePopup = StorePrefab();
        var slider = menu.slidersensivity = Ui<Slider>(go, "Sensitivity");
        // Must precede that first frame: Slider clamps value to [min, max] with max defaulting to
        // 1, so the default sensitivity of 15 would be clamped to 1 without it.
        slider.maxValue = 30;
        var change = slider.gameObject.AddComponent<slidersensivitychange>();
        // The listener is added after maxValue is set; raising maxValue re-applies the current
        // value 0, which is no change and raises no event anyway.
        slider.onValueChanged.AddListener(_ => change.slidechangesensivity());
        Host.Frame(0.1f);
        return menu;
    }

    static TopBarController TopBar()
    {
        var go = new GameObject("TopBar");
        var bar = go.AddComponent<TopBarController>();
        bar.CoinText = Ui<Text>(go, "Coins");
        bar.DiamondText = Ui<Text>(go, "Diamonds");
        bar.Energy = Ui<Slider>(go, "Energy");
        // Same clamp reason as the sensitivity slider: with the default max of 1, a full energy of
        // 5 would show as 1.
        bar.Energy.maxValue = 5;
        var popup = new GameObject("EnergyPopup") { tag = "EnergyPopup" };
        // One store template serves both the top bar and the energy popup, so either path opens a
        // popup tagged StorePopup.
        popup.AddComponent<EnergyBuyPopupController>().StorePopup = bar.StorePopup = StorePrefab();
        bar.EnergyPopup = Host.Prefab(popup);
        Host.Frame(0.1f);
        return bar;
    }

    [Fact]
    public void TopBarShowsTheBalancesFollowsEachChangeAndTheyAreSaved()
    {
        var main = Menu();
        var bar = TopBar();
        // Fresh prefs start the balances at 1000 coins, 10 diamonds and 5 energy, and the bar
        // shows them after one frame.
        Assert.Equal(("1000", "10", 5f), (bar.CoinText.text, bar.DiamondText.text, bar.Energy.value));

        main.GetComponent<CoinManager>().Coin += 50;
        main.GetComponent<DiamondManager>().Diamond -= 3;
        main.GetComponent<EnergyManager>().Energy--;
        Assert.Equal(("1050", "7", 4f), (bar.CoinText.text, bar.DiamondText.text, bar.Energy.value));

        // A relaunch that keeps prefs reads back the changed balances, showing each change was
        // saved when it was made.
        main = Launch.Game(keepPrefs: true);
        Assert.Equal((1050, 7, 4), (main.GetComponent<CoinManager>().Coin, main.GetComponent<DiamondManager>().Diamond,
            main.GetComponent<EnergyManager>().Energy));
    }

    [Fact]
    public void EnergyRefillsEveryTenMinutesWhileRunningClosedOrPaused()
    {
        Launch.Game(); // loads the code once, so the launch below reads PrevDatee early in its second
        // The prefs set after this reset are the ones the keepPrefs launch below reads.
        Host.Reset();
        EarlyInSecond();
        PlayerPrefs.SetInt("UserEnergy", 2);
        // Energy 2 with a clock 25 minutes old earns two whole 10-minute refills, giving 4, and
        // the spare 5 minutes leave 300 s of the third interval.
        PlayerPrefs.SetString("PrevDatee", DateTime.Now.AddMinutes(-25).ToString(CultureInfo.InvariantCulture));
        var energy = Menu(keepPrefs: true).GetComponent<EnergyManager>();
        Assert.Equal((4, 300), (energy.Energy, EnergyManager.RemainingTime));

        var timer = new GameObject("EnergyTimer").AddComponent<Text>();
        timer.gameObject.AddComponent<EnergyTimerController>();
        // One frame lets the timer show the 300 s as 5:00; a further 1 s frame gives 4:59, and 300
        // more seconds finish the interval, filling energy to 5 and blanking the timer.
        Host.Frame(0.1f);
        Assert.Equal("5:00", timer.text);
        Host.Frame(1f);
        Assert.Equal("4:59", timer.text);
        Host.Frame(1f, 300);
        Assert.Equal((5, ""), (energy.Energy, timer.text));

        EarlyInSecond();
        // Spending from full starts a fresh interval, so 600 s remain rather than whatever was
        // left before.
        energy.PlayGame();
        Assert.Equal((4, 600), (energy.Energy, EnergyManager.RemainingTime));
        // A second spend brings energy to 3 without restarting the running interval.
        MainMenu().RemoveCoinTest();
        Assert.Equal(3, energy.Energy);
        PlayerPrefs.SetString("PrevDatee", DateTime.Now.AddMinutes(-12).ToString(CultureInfo.InvariantCulture)); // paused for 12 minutes
        // Resuming after a clock 12 minutes old earns one refill, 3 to 4.
        energy.gameObject.SendMessage("OnApplicationPause", false);
        Assert.Equal(4, energy.Energy);

        // A refill clock started under one device culture is read back at a launch under another.
        energy.Energy = 5;
        // th-TH uses the Thai Buddhist calendar, whose years run 543 ahead, so the clock PlayGame
        // saves here is written in that calendar's form.
        CultureInfo.CurrentCulture = new CultureInfo("th-TH");
        EarlyInSecond();
        energy.PlayGame();
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Read back under the invariant culture, the saved clock must still count as just started:
        // one energy spent and the full 600 s left.
        energy = Launch.Game(keepPrefs: true).GetComponent<EnergyManager>();
        Assert.Equal((4, 600), (energy.Energy, EnergyManager.RemainingTime));
    }

    [Fact]
    public void CatchingUpToFullEnergyLeavesNoIntervalRunningSoASpendWaitsTenMinutes()
    {
        Host.Reset();
        PlayerPrefs.SetInt("UserEnergy", 1);
        // From 1 energy, 47 minutes earn four refills and reach the cap of 5; the spare 7 minutes
        // are dropped rather than carried over.
        PlayerPrefs.SetString("PrevDatee", DateTime.Now.AddMinutes(-47).ToString(CultureInfo.InvariantCulture));
        var energy = Launch.Game(keepPrefs: true).GetComponent<EnergyManager>();
        Assert.Equal(5, energy.Energy);
        EarlyInSecond();
        energy.PlayGame();
        // With no leftover interval, the spend starts a full 600 s one, not 600 minus 420.
        Assert.Equal((4, 600), (energy.Energy, EnergyManager.RemainingTime));
    }

    [Fact]
    public void EnergyPopupOpensBelowFullBuysWithDiamondsOrOpensTheStore()
    {
        var main = Menu();
        var energy = main.GetComponent<EnergyManager>();
        var diamonds = main.GetComponent<DiamondManager>();
        var bar = TopBar();
        bar.OpenEnergyBuyPopup();
        // At full energy the popup does not open at all.
        Assert.Null(Find("EnergyPopup"));

        energy.Energy = 1;
        bar.OpenEnergyBuyPopup();
        Host.Frame(0.1f);
        // With 10 diamonds the purchase cannot be paid, so the popup closes and the store opens
        // instead, leaving energy and diamonds unchanged.
        Find("EnergyPopup").GetComponent<EnergyBuyPopupController>().BuyEnergyClicked();
        Host.Frame(0.1f);
        Assert.Null(Find("EnergyPopup"));
        Assert.NotNull(Find("StorePopup"));
        Assert.Equal((1, 10), (energy.Energy, diamonds.Diamond));

        diamonds.Diamond = 20;
        bar.OpenEnergyBuyPopup();
        Host.Frame(0.1f);
        Find("EnergyPopup").GetComponent<EnergyBuyPopupController>().BuyEnergyClicked();
        // With 20 diamonds the refill to 5 takes 15 diamonds, leaving 5, and the top bar follows
        // both balances.
        Assert.Equal((5, 5, "5", 5f), (energy.Energy, diamonds.Diamond, bar.DiamondText.text, bar.Energy.value));

        energy.Energy = 4;
        bar.OpenEnergyBuyPopup();
        Host.Frame(0.1f);
        // Launch.Log returns the console output written while the action runs, which is how this
        // test and the ad tests see what the ad and store code printed.
        string log = Launch.Log(() => { Find("EnergyPopup").GetComponent<EnergyBuyPopupController>().WatchVideoClicked(); Host.Frame(0.1f); });
        Assert.Contains("Ads: rewarded video shown", log);
    }

    [Fact]
    public void StoreListsThePacksBuysUnpaidAndGoesToTheExchange()
    {
        var coins = Menu().GetComponent<CoinManager>();
        TopBar().OpenStorePopup();
        var store = Find("StorePopup").GetComponent<StorePopupController>();
        // Each header shows its product id, while the prices stay empty because the store supplies
        // no localized prices in this run.
        Assert.Equal(new[] { "3000gold", "10000gold", "25000gold", "75000gold", "150000gold", "500000gold" },
            new[] { store.BlueHeader, store.RedHeader, store.GreenHeader, store.PinkHeader, store.YellowHeader, store.PurpleHeader }.Select(t => t.text));
        Assert.All(new[] { store.BluePrice, store.RedPrice, store.GreenPrice, store.PinkPrice, store.YellowPrice, store.PurplePrice },
            t => Assert.Equal("", t.text));

        // A declined purchase is logged and pays nothing, so coins stay at the starting 1000.
        Assert.Contains("Store: purchase of 10000gold declined", Launch.Log(() => store.BuyAttempt("10000gold")));
        Assert.Equal(1000, coins.Coin);

        store.GoExchange();
        Host.Frame(0.1f);
        // Going to the exchange closes the store before opening the exchange popup.
        Assert.Null(Find("StorePopup"));
        Assert.NotNull(Find("ExchangePopup"));
    }

    [Fact]
    public void ProcessedPacksPayTheirCoins()
    {
        var coins = Launch.Game().GetComponent<CoinManager>();
        foreach (var (id, pay) in new[] { ("3000gold", 3000), ("10000gold", 10000), ("25000gold", 25000), ("75000gold", 75000),
            ("150000gold", 150000), ("500000gold", 500000), ("other", 0) })
        {
            int before = coins.Coin;
            // Every id, including the unknown "other", is reported Complete; only the six packs
            // add coins.
            Assert.Equal(PurchaseProcessingResult.Complete, IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(new Product(id))));
            Assert.Equal(before + pay, coins.Coin);
        }
        // 1000 to start plus 763000 from the six packs gives 764000, which must also be the saved
        // value.
        Assert.Equal(764000, PlayerPrefs.GetInt("UserCoin"));
    }

    [Fact]
    public void ExchangeShowsTwentyCoinsADiamondCappedAtTheBalance()
    {
        var main = Menu();
        var ex = Exchange();
        // The scene calls DiamondChanged on each edit; this listener does the same.
        ex.DiamondIF.onValueChanged.AddListener(_ => ex.DiamondChanged());
        Host.Frame(0.1f);
        ex.DiamondIF.text = "50";
        // 50 is cut to the 10-diamond balance, and 10 diamonds at 20 coins each show 200.
        Assert.Equal(("10", "200"), (ex.DiamondIF.text, ex.CoinText.text));
        ex.DiamondIF.text = "";
        Assert.Equal("0", ex.CoinText.text);
        ex.DiamondIF.text = "-3";
        // A negative entry is rewritten to 0, which in turn shows 0 coins.
        Assert.Equal(("0", "0"), (ex.DiamondIF.text, ex.CoinText.text));
        ex.DiamondIF.text = "3";
        Assert.Equal("60", ex.CoinText.text);

        ex.Exchange();
        Host.Frame(0.1f);
        // Exchanging 3 diamonds closes the popup, which Object's bool conversion reports as false
        // once destroyed, and leaves 10 - 3 = 7 diamonds and 1000 + 60 = 1060 coins.
        Assert.False(ex);
        Assert.Equal((7, 1060), (main.GetComponent<DiamondManager>().Diamond, main.GetComponent<CoinManager>().Coin));
    }

    [Fact]
    public void AdsShowBannersAndInterstitialsAndRewardedVideosPay()
    {
        GameObject main = null;
        // Starting up loads and shows the banner.
        string log = Launch.Log(() => main = Menu());
        Assert.Contains("HandleAdLoaded event received", log);
        Assert.Contains("Ads: banner shown", log);
        var ads = AdmobManager.Instance;
        // Hiding then showing the banner must log both steps, in the order those screens call
        // them.
        log = Launch.Log(() => { ads.hidebanner(); ads.showbanner(); }); // play screen's StartGame, mission screen's Start
        Assert.Contains("Ads: banner hidden", log);
        Assert.Contains("Ads: banner shown", log);

        log = Launch.Log(() => { ads.ShowInterstitial(); Host.Frame(0.1f); });
        // The call made before the frame shows no interstitial; the one after it does.
        Assert.DoesNotContain("interstitial shown", log);
        Assert.Contains("Ads: interstitial shown", Launch.Log(ads.ShowInterstitial));

        var coins = main.GetComponent<CoinManager>();
        var menu = MainMenu();
        menu.WatchVideoClicked(); // not loaded yet: plays once loaded
        Host.Frame(0.1f);
        // Each rewarded video pays 100 coins: 1000 to 1100 here.
        Assert.Equal(1100, coins.Coin);
        // Four one-second frames give the next video time to load, so the second click plays at
        // once and pays another 100.
        Host.Frame(1f, 4);
        menu.WatchVideoClicked();
        Assert.Equal(1200, coins.Coin);

        // Tagging the alert popup lets the count below find every copy of it that is open.
        ads.VideoAdAlertPopup.tag = "VideoAdAlert";
        AdRequest.NoFill = true;
        try
        {
            menu.WatchVideoClicked();
            menu.WatchVideoClicked();
            Host.Frame(0.1f, 2);
        }
        finally { AdRequest.NoFill = false; }
        // Two failed clicks open a single alert and pay nothing, so coins stay at 1200.
        Assert.Single(GameObject.FindGameObjectsWithTag("VideoAdAlert"));
        Assert.Equal(1200, coins.Coin);
    }

    [Fact]
    public void SettingsSaveAndApplyVolumesBloodAndSensitivity()
    {
        Host.Reset();
        // A music volume saved before launch is applied to the theme at start-up, while the
        // unsaved sound volume defaults to 1.
        PlayerPrefs.SetFloat("MusicVolume", 0.3f);
        var sound = Menu(keepPrefs: true).GetComponent<SoundManager>();
        var s = Settings();
        Slider music = s.MusicVolumeObject.GetComponent<Slider>(), other = s.SoundVolumeObject.GetComponent<Slider>(),
            blood = s.BloodObject.GetComponent<Slider>();
        music.onValueChanged.AddListener(_ => s.MusicVolumeChanged());
        other.onValueChanged.AddListener(_ => s.SoundVolumeChanged());
        blood.onValueChanged.AddListener(_ => s.BloodChanged());
        Host.Frame(0.1f);
        Assert.Equal((0.3f, 1f, 0.3f), (music.value, other.value, sound.Theme.volume));

        music.value = 0.5f;
        other.value = 0.2f;
        blood.value = 1;
        // The sound slider sets both the city and the shoot volume, and the theme follows the
        // music slider.
        Assert.Equal((0.5f, 0.2f, 0.2f), (sound.Theme.volume, sound.City.volume, sound.Shoot.volume));
        Assert.Equal((0.5f, 0.2f, 1), (PlayerPrefs.GetFloat("MusicVolume"), PlayerPrefs.GetFloat("OtherVolume"), PlayerPrefs.GetInt("bloodactive")));
        blood.value = 0;
        // Reading with a default of 1 proves that 0 was written, not just absent, and the static
        // blood flag follows it.
        Assert.Equal((0, false), (PlayerPrefs.GetInt("bloodactive", 1), SettingsManager.IS_BLOOD_ACTIVE));

        var menu = MainMenu();
        // 15 is the sensitivity when none is saved; the value set after it is saved and survives a
        // relaunch and a newly built menu.
        Assert.Equal(15f, menu.slidersensivity.value);
        menu.slidersensivity.value = 22;
        Assert.Equal(22f, PlayerPrefs.GetFloat("sensivityvalue"));
        Menu(keepPrefs: true);
        Assert.Equal(22f, MainMenu().slidersensivity.value);
    }

    [Fact]
    public void MainMenuOpensPopupsScreensAndAddresses()
    {
        Menu();
        var menu = MainMenu();
        menu.OpenSettingsPopup();
        menu.OpenStorePopup();
        Host.Frame(0.1f);
        Assert.NotNull(Find("SettingsPopup"));
        Assert.NotNull(Find("StorePopup"));

        var alert = new GameObject("DamageAlertPopup").AddComponent<DamageAlertPopupScript>();
        string log = Launch.Log(() => { menu.MoreGame(); menu.rateusbutton(); alert.GoToArsenal(); Host.Frame(0.1f); });
        // MoreGame opens the studio's store search.
        Assert.Contains("OpenURL https://play.google.com/store/search?q=examplestudio", log);
        // The app's store page is opened twice among the three calls, and GoToArsenal closes the
        // damage alert.
        Assert.Equal(2, log.Split("OpenURL https://play.google.com/store/apps/details?id=com.example.game").Length - 1);
        Assert.False(alert);

        foreach (var (click, scene, mode) in new (Action<MainMenuController>, string, string)[] {
            (m => m.freemodeplayClicked(), "PlayScene", "free"), (m => m.WeaponScreenBtnClicked(), "WeaponScreen", "missions"),
            (m => m.MissionScreenBtnClicked(), "MissionScreen", "missions") })
        {
            menu = MainMenu();
            // Clearing mode first means the value checked afterwards must have been written by
            // this click.
            PlayerPrefs.DeleteKey("mode");
            click(menu);
            // Each button closes the bottom menu at once; the scene change and the saved mode show
            // only after the next frame.
            Assert.False(menu.BottomMenuAC.GetBool("IsOpen"));
            Host.Frame(0.1f);
            Assert.Equal((scene, mode), (SceneManager.GetActiveScene().name, PlayerPrefs.GetString("mode")));
        }
    }
}
