// The weapon screen, list and upgrades, on a weapon screen built as the scene holds it.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using U = Enums.Upgrade;

public class WeaponTests
{
    /// <summary>
    /// Model names registered as resources under WeaponScreenWeapons/; the screen instantiates
    /// them, so the shown models end in "(Clone)".
    /// </summary>
    static readonly string[] Rifles = { "Dragunov SVD", "M21", "AS50", "AWM", "M89SR" };
    /// <summary>
    /// Row names, each also a WeaponStatHudController field prefix looked up by reflection as name
    /// + "Slider"; vals and ups follow this order.
    /// </summary>
    static readonly string[] Stats = { "Damage", "Range", "Stability", "MaxZoom", "ClipSize", "Reload" };
    WeaponsScreenController ws; WeaponListController list; UpgradeMenuControler up; WeaponsManager wm;
    CoinManager coins; DiamondManager gems; ScreenManager sm; Text name; GameObject cam;
    Text[] vals = new Text[6], ups = new Text[6];
    Button[] parts = new Button[6];

    /// <summary>
    /// Creates a RectTransform object under p, or at the scene root when p is null.
    /// </summary>
    static GameObject Go(string n, Transform p = null)
    {
        var g = new GameObject(n, typeof(RectTransform));
        g.transform.SetParent(p);
        return g;
    }

    /// <summary>
    /// Buttons get a child named Text because the tests read price labels through Find("Text").
    /// They start inactive so the asserts can see the controllers show or hide them.
    /// </summary>
    static Button Btn(string n)
    {
        var b = Go(n).AddComponent<Button>();
        Go("Text", b.transform).AddComponent<Text>();
        b.gameObject.SetActive(false);
        return b;
    }

    /// <summary>
    /// Launches the game, passing keep to Launch.Game (true after purchases, to check what
    /// persisted), and opens the WeaponScreen scene. It then builds the screen's objects by hand
    /// and wires them by field assignment and reflection.
    /// </summary>
    void Open(bool keep = false)
    {
        var main = Launch.Game(keep);
        SceneManager.LoadScene("WeaponScreen");
        Host.Frame(0.1f);
        (wm, coins, gems, sm) = (main.GetComponent<WeaponsManager>(), main.GetComponent<CoinManager>(), main.GetComponent<DiamondManager>(), main.GetComponent<ScreenManager>());
        foreach (var r in Rifles)
        {
            var m = Go(r);
            m.tag = "Model";
            for (int i = 0; i < 6; i++)
                Go(((U)i).ToString(), m.transform).transform.localPosition = new Vector3(100 * i, 10, 0);
            Host.Resource("WeaponScreenWeapons/" + r, m);
        }
        // The StorePopup prefab; Stores counts its instances to tell whether a purchase was
        // refused.
        var store = Host.Prefab(new GameObject("StorePopup") { tag = "StorePopup" });
        var hud = Go("StatHud").AddComponent<WeaponStatHudController>();
        name = hud.Name = Go("Name").AddComponent<Text>();
        for (int i = 0; i < 6; i++)
        {
            var row = Go(Stats[i]).transform;
            var s = Go("Slider", row).AddComponent<Slider>();
            s.maxValue = 2000;
            Go("Upgrade", Go("Fill Area", s.transform).transform);
            vals[i] = Go("Value", row).AddComponent<Text>();
            ups[i] = Go("UpgradeValue", row).AddComponent<Text>();
            // GetField returns null for an unmatched name and SetValue then throws, so every Stats
            // entry must match a field name.
            typeof(WeaponStatHudController).GetField(Stats[i] + "Slider").SetValue(hud, s);
        }
        ws = Go("WeaponScreen").AddComponent<WeaponsScreenController>();
        list = Go("WeaponList").AddComponent<WeaponListController>();
        up = Go("UpgradeMenu").AddComponent<UpgradeMenuControler>();
        for (int i = 0; i < 6; i++)
        {
            parts[i] = Go(((U)i).ToString() + "Btn").AddComponent<Button>();
            // Part buttons start disabled, and opening the upgrade screen must enable them. Each
            // one is set on both the screen controller and the upgrade controller under the field
            // name value + "Btn".
            parts[i].interactable = false;
            foreach (object o in new object[] { ws, up })
                o.GetType().GetField(((U)i).ToString() + "Btn").SetValue(o, parts[i]);
        }
        ws.BottomMenuAC = Go("BottomMenu").AddComponent<Animator>();
        ws.UpgradeMenuAC = up.gameObject.AddComponent<Animator>();
        ws.WeaponListAC = list.gameObject.AddComponent<Animator>();
        ws.Camera = cam = Go("Camera");
        ws.StatController = up.StatController = hud;
        ws.StorePopup = list.StorePopup = up.StorePopup = store;
        ws.BuyUpgradeBtn = up.BuyBtn = Btn("BuyUpgrade");
        ws.BuyWeaponBtn = list.BuyBtn = Btn("BuyWeapon");
        ws.ChangeWeaponBtn = list.SelectBtn = Btn("Select");
        list.WeaponScrnCtrl = up.WeaponScreenController = ws;
        // One frame so the new components run their Start methods before the tests act.
        Host.Frame(0.1f);
    }

    /// <summary>
    /// Takes the last object tagged Model; right after a weapon switch the old model can still
    /// exist until the next frame.
    /// </summary>
    static GameObject Model() => GameObject.FindGameObjectsWithTag("Model").Last();
    static int Stores() => GameObject.FindGameObjectsWithTag("StorePopup").Length;
    /// <summary>
    /// Joins texts with |, so empty rows show as empty fields, as in +5|+50ft||||.
    /// </summary>
    static string Joined(Text[] t) => string.Join("|", t.Select(x => x.text));

    /// <summary>
    /// Checks a delayed load: after four 0.1 s frames the scene is still WeaponScreen, and after
    /// another 0.2 s it is the target.
    /// </summary>
    static void LoadsAfterHalfASecond(string scene)
    {
        Host.Frame(0.1f, 4);
        Assert.Equal("WeaponScreen", SceneManager.GetActiveScene().name);
        Host.Frame(0.2f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ScreenShowsTheRifleTurnsItAndNavigates()
    {
        Open();
        Assert.Equal("Dragunov SVD(Clone)", Model().name);
        Assert.Equal("Dragunov SVD 50|800ft|20%|4x|5|3s", name.text + " " + Joined(vals));
        // Holds the horizontal axis for five frames, drags a touch by -10 on x, then lets it
        // settle for 40 frames; the yaw must end at 130, to one decimal place.
        Host.Axes["Horizontal"] = 1;
        Host.Frame(0.1f, 5);
        Host.Axes.Clear();
        Host.Touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(-10, 0) } };
        Host.Frame(0.1f);
        Host.Touches = new Touch[0];
        Host.Frame(0.1f, 40);
        Assert.Equal(130, Model().transform.rotation.eulerAngles.y, 1);

        ws.OpenUpgradeScreen();
        Assert.True(sm.ActiveScreen == Enums.Screen.WeaponUpgrade && ws.UpgradeMenuAC.GetBool("IsDelayedOpen"));
        ws.BackClicked();
        Assert.True(sm.ActiveScreen == Enums.Screen.Weapon && !ws.UpgradeMenuAC.GetBool("IsDelayedOpen") && ws.BottomMenuAC.GetBool("IsDelayedOpen"));
        ws.OpenWeaponBuyScreen();
        Assert.True(sm.ActiveScreen == Enums.Screen.WeaponBuy && ws.WeaponListAC.GetBool("IsDelayedOpen"));
        // Previewing AWM and then going back restores the selected Dragunov model and hides the
        // buy button.
        list.WeaponSelected("AWM");
        ws.BackClicked();
        Assert.True(sm.ActiveScreen == Enums.Screen.Weapon && !ws.WeaponListAC.GetBool("IsDelayedOpen") && !list.BuyBtn.gameObject.activeSelf);
        Assert.Equal("Dragunov SVD(Clone)", Model().name);
        ws.GoToMissionScreen();
        LoadsAfterHalfASecond("MissionScreen");
        // The mission screen replaced the scene, so the screen is rebuilt before testing the way
        // back to the main menu.
        Open();
        ws.BackClicked();
        LoadsAfterHalfASecond("MainMenu");
    }

    [Fact]
    public void ListShowsRiflesBuysThemInCoinsOrDiamondsAndSelects()
    {
        Open();
        Host.Axes["Horizontal"] = 1;
        Host.Frame(0.1f, 3);
        // Yaw after turning; switching to M21 must keep it.
        float turn = Model().transform.rotation.eulerAngles.y;
        list.WeaponSelected("M21");
        Assert.Equal("M21(Clone)", Model().name);
        Assert.Equal(turn, Model().transform.rotation.eulerAngles.y, 3);
        Host.Frame(0.1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Model"));
        Assert.Equal("M21 60|900ft|25%|5x|6|2.8s", name.text + " " + Joined(vals));
        Assert.True(list.BuyBtn.gameObject.activeSelf && !list.SelectBtn.gameObject.activeSelf);
        Assert.Equal("2000", list.BuyBtn.transform.Find("Text").GetComponent<Text>().text);

        list.BuySelectedWeapon();
        // With 1000 coins the 2000 price is refused: the store popup opens, and nothing is spent
        // or bought.
        Assert.True(Stores() == 1 && coins.Coin == 1000 && !wm.GetWeaponWithName("M21").Purchased);
        coins.Coin = 2500;
        // With 2500 coins the purchase succeeds and leaves 500; it also selects M21 and hides the
        // buy button.
        list.BuySelectedWeapon();
        Assert.True(coins.Coin == 500 && wm.SelectedWeapon.Name == "M21" && !list.BuyBtn.gameObject.activeSelf);
        list.WeaponSelected("AS50");
        gems.Diamond = 25;
        // AS50 is paid in diamonds here: they drop from 25 to 5 while coins stay at 500, and no
        // second store popup opens.
        list.BuySelectedWeapon();
        Assert.True(gems.Diamond == 5 && coins.Coin == 500 && wm.SelectedWeapon.Name == "AS50" && Stores() == 1);

        // Relaunching with keep shows that both purchases and the AS50 selection persisted.
        Open(true);
        Assert.True(wm.GetWeaponWithName("M21").Purchased && wm.GetWeaponWithName("AS50").Purchased);
        Assert.Equal("AS50(Clone)", Model().name);
        list.WeaponSelected("M21");
        Assert.True(list.SelectBtn.gameObject.activeSelf && !list.BuyBtn.gameObject.activeSelf);
        // ChangeWeapon selects the owned M21 under preview and hides the select button.
        list.ChangeWeapon();
        Assert.True(WeaponsManager.Instance.SelectedWeapon.Name == "M21" && !list.SelectBtn.gameObject.activeSelf);
    }

    [Fact]
    public void UpgradesPreviewPayRaiseAndSaveLevels()
    {
        Open();
        ws.OpenUpgradeScreen();
        Assert.All(parts, b => Assert.True(b.interactable));
        up.ShowUpgradeInfo((int)U.Ammo);
        // The Ammo preview fills only the first two rows, +5 and +50ft, and costs 150.
        Assert.Equal("+5|+50ft||||", Joined(ups));
        Assert.Equal("150", up.BuyBtn.transform.Find("Text").GetComponent<Text>().text);
        Host.Frame(0.1f, 7);
        // After seven frames the camera must sit at the Ammo part plus the offset (40, 110, -200).
        var aim = Model().transform.Find("Ammo").position + new Vector3(40, 110, -200);
        Assert.True(Vector3.Distance(aim, cam.transform.position) < 0.01f);

        up.ShowUpgradeInfo((int)U.Grip);
        Assert.Equal("||+5%|||-0.2s", Joined(ups));
        up.BuyUpgrade();
        up.ShowUpgradeInfo((int)U.Grip);
        up.BuyUpgrade();
        up.ShowUpgradeInfo((int)U.Clip);
        up.BuyUpgrade();
        // Two Grip purchases and one Clip purchase spend 600 of the 1000 coins; Grip's button is
        // then no longer interactable, while Clip's stays usable.
        Assert.True(coins.Coin == 400 && !parts[(int)U.Grip].interactable && parts[(int)U.Clip].interactable);
        // Stability rises from 20 to 30% and clip size from 5 to 6.
        Assert.Equal("50|800ft|30%|4x|6|2.5s", Joined(vals));
        coins.Coin = 100;
        up.ShowUpgradeInfo((int)U.Muzzle);
        // 100 coins cannot pay for Muzzle, so the store popup opens and its level stays at 0.
        up.BuyUpgrade();
        Assert.True(Stores() == 1 && wm.SelectedWeapon.UpgradeLevels[U.Muzzle] == 0);

        Open(true);
        // The bought levels survive a relaunch with keep.
        Assert.Equal("50|800ft|30%|4x|6|2.5s", Joined(vals));
    }

    [Fact]
    public void StatsAddEveryReachedStepOfEveryType()
    {
        var w = Launch.Game().GetComponent<WeaponsManager>().SelectedWeapon;
        // Levels in upgrade-value order 0 to 5, set directly on the selected rifle.
        int[] levels = { 2, 1, 0, 1, 2, 2 };
        for (int i = 0; i < 6; i++)
            w.UpgradeLevels[(U)i] = levels[i];
        // The first screen shows base stats of 50, 800, 20, 4, 5 and 3 s; each reached step adds
        // to them, giving damage 65, range 850, stability 25, zoom 6, clip 7 and reload 2.6 s.
        Assert.Equal((65, 850, 25, 6, 7), (w.Damage, w.Range, w.Stability, w.MaxZoom, w.ClipSize));
        Assert.Equal(2.6f, w.ReloadTime, 3);
    }
}
