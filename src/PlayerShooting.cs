/*
 * Fires the player's weapon and tracks its ammunition. A frame timer limits how often Shoot can
 * fire. Each shot casts a ray forward against the PossibleTarget layer and branches on the hit
 * object's tag into target, bottle or vehicle handling through CreateBllt. Ammo is shown as a row
 * of UI images built in Start from the selected weapon's clip size. The BulletCount setter clamps
 * the value, recolours the images and starts a reload at zero, and AddBullet then refills one
 * bullet at a time until the clip is full.
 */
#pragma warning disable 
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

public class PlayerShooting : MonoBehaviour
{
    public PlayScreenController PlayScreenCtrl;
    public CreateBullet CreateBllt;

    public WeaponStability WeapnStabilty;

    public PlayerAnimations PlayerAnimController;

    public timer timerscript;


    public GameObject explosion;

    private Scene scene;
    /// <summary>
    /// Grows only while the game has started; Shoot compares it with timeBetweenBullets and resets
    /// it to zero on each shot.
    /// </summary>
    float timer;                                    // A timer to determine when to fire.
    Ray shootRay;                                   // A ray from the gun end forwards.
    RaycastHit shootHit;                            // A raycast hit to get information about what was hit.
    RaycastHit[] shootHits;
    int shootableMask;                              // A layer mask so the raycast only hits things on the shootable layer.
    ParticleSystem gunParticles;                    // Reference to the particle system.
    LineRenderer gunLine;                           // Reference to the line renderer.
    AudioSource gunAudio;
    Light gunLight;
    private int damagePerShot = 20;
    private float timeBetweenBullets = 0.3f;        // The time between each shot.
    float range = 100000f;                       // The distance the gun can fire.
    float effectsDisplayTime = 0.2f;

    private string mode;
    private int bulletCount = 0;
    private GameObject[] bullets;
    public GameObject Bullet;

    public GameObject BulletHolder;
    /// <summary>
    /// The setter reads bullets, so it can only be used after Start has created the icons.
    /// </summary>
    public int BulletCount
    {
        get { return bulletCount; }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            // Clamps to the range 0 to clip size, so with a clip of 5, setting 7 stores 5 and
            // setting -1 stores 0, which starts a reload.
            if (value > bullets.Length)
            {
                value = bullets.Length;
            }
            bulletCount = value;
            for (int i = 0; i < bullets.Length; i++)
            {
                // Icons below the count are opaque white and the rest are black at 0.3 alpha, so a
                // count of 3 lights the first three.
                bullets[i].GetComponent<Image>().color = i < bulletCount ? new Color(1f, 1f, 1f, 1f) : new Color(0f, 0f, 0f, 0.3f);
            }
            // The refill repeats every ReloadTime / ClipSize seconds after a 0.3s delay, so a 2s
            // reload with a clip of 5 adds one bullet every 0.4s.
            if (bulletCount == 0)
            {
                PlayScreenCtrl.ReloadStarted();
                PlayerAnimController.Reload();
                InvokeRepeating("AddBullet", 0.3f, WeaponsMngr.SelectedWeapon.ReloadTime / WeaponsMngr.SelectedWeapon.ClipSize);
            }
        }
    }

    private void AddBullet()
    {
        // Increments through the property so the icons update, then stops the repeat and reports
        // the reload finished once the clip is full.
        if (++BulletCount == bullets.Length)
        {
            CancelInvoke("AddBullet");
            PlayScreenCtrl.ReloadFinished();
        }
    }
    private WeaponsManager WeaponsMngr;
    private int possibleTargetMask;
    private SoundManager SoundMngr;
    public GameObject Blood;

    void Awake()
    {
        shootableMask = LayerMask.GetMask("Shootable");           // Create a layer mask for the Shootable layer.
        possibleTargetMask = LayerMask.GetMask("PossibleTarget");

    }
    void Start()
    {
        scene = SceneManager.GetActiveScene();
        SoundMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<SoundManager>();
        WeaponsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<WeaponsManager>();
        mode = PlayerPrefs.GetString("mode");
        // The clip size is read once here; the icons are parented under BulletHolder so they
        // appear in its layout.
        bullets = new GameObject[WeaponsMngr.SelectedWeapon.ClipSize];
        for (int i = 0; i < bullets.Length; i++)
        {
            GameObject new_object = Instantiate(Bullet) as GameObject;
            bullets[i] = new_object;
            new_object.transform.parent = BulletHolder.transform;
        }
        // Filling the clip paints every icon white, and because the count is not zero no reload
        // starts.
        BulletCount = bullets.Length;
    }

    void Update()
    {
        // Because the timer does not advance before the game starts, the first shot needs 0.3s of
        // play time.
        if (!PlayScreenCtrl.IsGameStarted)
            return;
        timer += Time.deltaTime;      // Add the time since Update was last called to the timer.

    }
    public void Shoot()
    {
        // A shot needs at least 0.3s since the last one, at least one bullet and no reload in
        // progress.
        if (timer < timeBetweenBullets || BulletCount <= 0 || PlayScreenCtrl.IsReloading)
            return;
        SoundMngr.Shoot.Play();
        // Delays DecreaseBullet; it becomes 0.1s when a visible bullet is fired.
        float reloadTimeForStart = 0f;
        timer = 0f;                     // Reset the timer.
        List<HitData> hitDataList = new List<HitData>();
        WeapnStabilty.kick();
        // Called only while zoomed in, when the zoom slider is above 1.
        if (PlayScreenCtrl.ZoomSlider.value > 1f)
        {
            timerscript.sifirla();
        }
        shootRay.origin = transform.position;
        shootRay.direction = transform.forward;
        Debug.DrawRay(transform.position, transform.forward * range, UnityEngine.Color.green, 20);
        // The first ray only sees the PossibleTarget layer and picks which object was aimed at;
        // its tag chooses the branch.
        if (Physics.Raycast(shootRay, out shootHit, this.range, possibleTargetMask))
        {

            Collider shootCollider = shootHit.collider;
            GameObject shootObject = shootHit.collider.gameObject;
            if (shootObject.tag == "Citizen" || shootObject.tag == "Target")
            {
                Citizen head_script = shootObject.GetComponent<Citizen>();
                // True when the hit point lies behind the object's origin along its local forward
                // axis.
                bool arkaKul_mi = shootObject.transform.InverseTransformPoint(shootHit.point).z < 0;
                // A second ray along the same path, on the Shootable layer, overwrites shootHit,
                // and the tag of that hit is passed to CreateBllt.value.
                if (Physics.Raycast(shootRay, out shootHit, this.range, shootableMask))
                {
                    CreateBllt.value(shootHit.transform.tag);
                }
            }
            else if (shootObject.tag == "bottle")
            {

                shootObject.GetComponent<bottle>().patlat();
                this.CreateBllt.tutorialshoot();
                print("bottlee");

            }

            else if (shootObject.tag == "car" || shootObject.tag == "truck" || shootObject.tag == "bus" || shootObject.tag=="airplane")
            {


                // The mode is read from PlayerPrefs in Start. In free mode the vehicle is always
                // destroyed and an explosion is spawned 1.2 units above it.
                if (mode == "free")
                {
                    CreateBllt.value(shootHit.transform.tag);
                    CreateBllt.freeshootthecar();
                    Destroy(shootObject.gameObject);
                    Instantiate(explosion, new Vector3(shootObject.gameObject.transform.position.x, shootObject.gameObject.transform.position.y + 1.2f, shootObject.gameObject.transform.position.z), Quaternion.identity);
                }
                else
                {
                    CreateBllt.value(shootHit.transform.tag);
                    // If shootthecar returns true, a bullet is fired from the player to the hit
                    // point and the vehicle is retagged bombedcar, so later hits match none of
                    // these branches. Otherwise it is destroyed as in free mode.
                    bool carexplosion = CreateBllt.shootthecar();

                    if (carexplosion == true)
                    {
                        CreateBullet bulletScript = GameObject.FindGameObjectWithTag("BulletScript").GetComponent<CreateBullet>();
                        bulletScript.FireBullet(gameObject.transform.position, shootHit.point, gameObject.transform.rotation);
                        reloadTimeForStart = 0.1f;
                        shootObject.gameObject.tag = "bombedcar";

                    }

                    else
                    {
                        Destroy(shootObject.gameObject);
                        Instantiate(explosion, new Vector3(shootObject.gameObject.transform.position.x, shootObject.gameObject.transform.position.y + 1.2f, shootObject.gameObject.transform.position.z), Quaternion.identity);
                    }
                }
            }


        }

        if (hitDataList.Count > 0)
        {
            hitDataList = hitDataList.OrderBy(x => x.Distance).ToList();
            if (!PlayScreenCtrl.IsThereAnyTargetAlive())
            {
                CreateBullet bulletScript = GameObject.FindGameObjectWithTag("BulletScript").GetComponent<CreateBullet>();
                bulletScript.FireBullet(gameObject.transform.position, shootHit.point, gameObject.transform.rotation);
                reloadTimeForStart = 0.1f;
            }
        }
        GameObject[] gameObjs = GameObject.FindGameObjectsWithTag("Citizen");
        for (int i = 0; i < gameObjs.Length; i++)
        {
            Citizen citScript = gameObjs[i].GetComponent<Citizen>();
        }
        // Every shot, hit or miss, makes each TargetData object call Escape.
        GameObject[] gameObjs1 = GameObject.FindGameObjectsWithTag("TargetData");
        for (int i = 0; i < gameObjs1.Length; i++)
        {
            TargetScript tarScript = gameObjs1[i].GetComponent<TargetScript>();
            tarScript.Escape();
        }
        // In the tutorial scene no ammo is used.
        if (scene.name == "tutorial")
        {

        }
        else
        {
            // The count drops through the property after 0 or 0.1s, so spending the last bullet
            // starts the reload.
            Invoke("DecreaseBullet", reloadTimeForStart);
        }
    }
    private void DecreaseBullet()
    {
        BulletCount--;
    }
}

/// <summary>
/// Holds one hit's citizen, its distance and flags for a hit from behind and a headshot; the empty
/// constructor leaves these at their defaults.
/// </summary>
class HitData
{
    public Citizen Cit;
    public float Distance;
    public bool IsBack;
    public bool IsHeadShot;

    public HitData(Citizen cit, bool isBack, float distance, bool isHeadshot)
    {
        Cit = cit;
        IsBack = isBack;
        Distance = distance;
        IsHeadShot = isHeadshot;
    }

    public HitData()
    {
    }
}
