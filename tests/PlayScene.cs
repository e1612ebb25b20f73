// Test host: boots the game and loads the play scene, building its content (blank placeholders with the
// tags, children, components and field links that the play scripts look up) when the scene loads.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the objects Build creates, so tests can drive and inspect them.
/// </summary>
class PlayScene
{
    public PlayScreenController Ctrl;
    public GameController Game;
    public CreateBullet Bullet;
    public PlayerShooting Shooting;
    public timer Timer;
    public GameObject Player, Weapon;
    public Camera Main, Zoom, BulletCam;

    /// <summary>Boots, picks mission n of city 0's group 1 (unless mode is "free" or the scene the tutorial), loads the scene; it is awake and started.</summary>
    public static PlayScene Load(int mission = 0, string mode = "missions", string name = "PlayScene")
    {
        Launch.Game();
        var levels = LevelsManager.Instance;
        // Free mode and the tutorial keep the selection the launch made.
        if (mode != "free" && name != "tutorial")
        {
            levels.ChangeMissionGroup(1);
            // Load selects group 1 and then calls NextMission n times, so mission 2 is two steps
            // on from mission 0.
            for (int i = 0; i < mission; i++) levels.NextMission();
        }
        // The mode is stored before the scene loads, so it is already in PlayerPrefs when the
        // scene's scripts start.
        PlayerPrefs.SetString("mode", mode);
        var s = new PlayScene();
        // Build runs when the named scene has loaded and before the two frames, so the scene's
        // content exists when its scripts wake.
        SceneManager.sceneLoaded += (scene, _) => { if (scene.name == name) s.Build(); };
        SceneManager.LoadScene(name);
        Host.Frame(0.1f, 2);
        return s;
    }

    /// <summary>A copy of Cars[i] put 20 units ahead of the barrel.</summary>
    public GameObject Ahead(int i = 0) =>
        Object.Instantiate(Game.Cars[i], Shooting.transform.position + Shooting.transform.forward * 20, Quaternion.identity);

    /// <summary>
    /// The parent is set before the local position, so pos is relative to the parent, or to the
    /// world when there is none.
    /// </summary>
    static GameObject Obj(string name, string tag = "Untagged", Transform parent = null, Vector3 pos = default)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        go.transform.localPosition = pos;
        return go;
    }

    /// <summary>
    /// The camera's object is named and tagged with the same string.
    /// </summary>
    static Camera Cam(string tag, Transform parent = null) => Obj(tag, tag, parent).AddComponent<Camera>();

    // Gives every unset public Text and GameObject field of c a blank child object.
    static T Fill<T>(T c) where T : Component
    {
        // Only null fields are filled, so links set beforehand stay. The fields come from T, the
        // type the caller's argument has.
        foreach (var f in typeof(T).GetFields().Where(f => f.GetValue(c) == null))
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name, parent: c.transform));
            else if (f.FieldType == typeof(Text)) f.SetValue(c, Obj(f.Name, parent: c.transform).AddComponent<Text>());
        return c;
    }

    /// <summary>
    /// Returns a prefab on the PossibleTarget layer, with a 10-unit collider and a renderer, tagged
    /// with its vehicle type.
    /// </summary>
    static GameObject Vehicle(string tag)
    {
        var v = Obj(tag, tag);
        v.layer = LayerMask.NameToLayer("PossibleTarget");
        v.AddComponent<Collider>().size = Vector3.one * 10;
        v.AddComponent<Renderer>();
        return Host.Prefab(v);
    }

    void Build()
    {
        var l = LevelsManager.Instance;
        var level = Obj("Level");
        // The player starts at (5, 10, -5) with look limits of 20 left, 30 right, 10 up and 10
        // down. The play tests check both the start position and the turning limits.
        var limit = Obj("PlayerPos", "PlayerPos", level.transform, new Vector3(5, 10, -5)).AddComponent<PlayerLookLimit>();
        (limit.left, limit.right, limit.up, limit.down) = (20, 30, 10, 10);
        foreach (var (tag, x, z) in new[] { ("trafficstart", -50, 200), ("trafficfinish", -50, 260), ("trafficstart2", -60, -100), ("trafficfinish2", -60, -160) })
            Obj(tag, tag, level.transform, new Vector3(x, 0, z));
        // The level is stored under the active ids, for example Levels/0/1/0 for mission 0 of city
        // 0's group 1.
        Host.Resource("Levels/" + l.ActiveCity.Id + "/" + l.ActiveMissionGroup.Id + "/" + l.ActiveMission.Id, level);
        var bullet = Obj("Bullet");
        Obj("Model", parent: bullet.transform);
        Host.Resource("Bullet", bullet);
        var explosion = Host.Prefab(Obj("Explosion", "Explosion"));

        Game = Obj("GameController").AddComponent<GameController>();
        // There are eight vehicles. Indexes 0 to 6 cycle through car, truck and bus, and index 7
        // is the airplane, so Cars[0] is a car.
        Game.Cars = Enumerable.Range(0, 8).Select(i => Vehicle(i < 7 ? new[] { "car", "truck", "bus" }[i % 3] : "airplane")).ToArray();

        Player = Obj("Player", "Player");
        var look = Player.AddComponent<PlayerLook>();
        (Main, Zoom, BulletCam) = (Cam("MainCamera", Player.transform), Cam("ZoomCam", Player.transform), Cam("BulletCam"));
        Weapon = Obj("WeaponHolder", "Weapon", Player.transform, new Vector3(0.3f, -0.2f, 0.5f));
        // Adds one hidden child per weapon, named after it, under the holder.
        foreach (var w in WeaponsManager.Instance.AllWeapons) Obj(w.Name, parent: Weapon.transform).SetActive(false);
        Shooting = Obj("Barrel", "WeaponBarrel", Weapon.transform, new Vector3(0, 0, 1)).AddComponent<PlayerShooting>();

        Ctrl = Obj("PlayScreenController", "PlayScreenController").AddComponent<PlayScreenController>();
        Ctrl.EnergyBuyPopup = Host.Prefab(Obj("EnergyBuyPopup"));
        Ctrl.DamageAlertPopup = Host.Prefab(Obj("DamageAlertPopup", "DamageAlertPopup"));
        Ctrl.ZoomSlider = Obj("ZoomSlider", parent: Ctrl.transform).AddComponent<Slider>();
        Ctrl.ZoomSlider.minValue = 1;
        Ctrl.ZoomSlider.onValueChanged.AddListener(_ => Ctrl.UpdateZoom());
        // Fill runs after the slider and popups are set, so only the remaining Text and GameObject
        // fields get blanks, such as the panels used below.
        Fill(Ctrl);
        Ctrl.zoomingo.AddComponent<Button>();
        Ctrl.zoomoutgo.AddComponent<Button>();
        Ctrl.sccedhud = Fill(Ctrl.SucceedPanel.AddComponent<SuccessHud>());
        // kazanilanaltin shares the success hud's TotalRewardText object.
        Ctrl.kazanilanaltin = Ctrl.sccedhud.TotalRewardText;
        Fill(Ctrl.FailedPanel.AddComponent<FailHud>());
        Fill(Ctrl.InfoPanel.AddComponent<BeforeGameInfoHud>());
        Timer = Obj("Timer", parent: Ctrl.transform).AddComponent<Image>().gameObject.AddComponent<timer>();
        (Ctrl.timerscript, Timer.PlayScreenCtrl) = (Timer, Ctrl);
        look.PlayScreenCtrl = Ctrl;
        look.ZoomSlider = Ctrl.ZoomSlider;

        Bullet = Obj("CreateBullet", "BulletScript").AddComponent<CreateBullet>();
        (Bullet.PlayScreenCtrl, Bullet.Succsshud, Bullet.explosion) = (Ctrl, Ctrl.sccedhud, explosion);
        // Fill gives the bullet script its counter texts and images, and the success hud gets a
        // link to it.
        Ctrl.sccedhud.CrteBullet = Fill(Bullet);

        var icon = Obj("BulletIcon");
        icon.AddComponent<Image>();
        (Shooting.PlayScreenCtrl, Shooting.CreateBllt, Shooting.timerscript, Shooting.explosion) = (Ctrl, Bullet, Timer, explosion);
        (Shooting.Bullet, Shooting.BulletHolder) = (Host.Prefab(icon), Ctrl.BulletBaseContainer);
        Shooting.WeapnStabilty = Weapon.AddComponent<WeaponStability>();
        Shooting.PlayerAnimController = Weapon.AddComponent<PlayerAnimations>();
        // Places two bottles on the target layer, at z 20 and z 40, only when the tutorial scene
        // is the one loading.
        if (SceneManager.GetActiveScene().name == "tutorial")
            foreach (var z in new[] { 20, 40 })
            {
                var b = Obj("Bottle", "bottle", pos: new Vector3(5.3f, 9.8f, z));
                b.layer = LayerMask.NameToLayer("PossibleTarget");
                b.AddComponent<Collider>().size = Vector3.one * 6;
                b.AddComponent<AudioSource>();
                b.AddComponent<bottle>().glasssound = new AudioClip();
            }
    }
}
