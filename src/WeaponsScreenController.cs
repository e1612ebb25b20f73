/*
 * Drives the weapon screen: it spawns a display model of the chosen rifle, turns it each frame
 * toward an angle set by the horizontal axis or a one-finger drag, and eases the camera between a
 * default view and a close-up on a named weapon part. Start finds the shared ScreenManager and
 * WeaponsManager on the object tagged MainScripts, then marks rifles as bought when their saved
 * flag reads "true". The open and back handlers flip Animator bools and set
 * ScreenManager.ActiveScreen. BackClicked reads that value to decide what to undo, and Update
 * reads it to decide whether to hold the rifle facing forward. Scene changes wait 0.5 s so the
 * bottom menu can animate closed first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WeaponsScreenController : MonoBehaviour
{
    /// <summary>
    /// Display model now on screen. While browsing it can differ from WeaponsMngr.SelectedWeapon,
    /// and BackClicked swaps it back.
    /// </summary>
    private GameObject SelectedWeapon;
    public Animator BottomMenuAC;
    public Animator UpgradeMenuAC;
    public Animator WeaponListAC;
    public GameObject SettingsPopup;
    public GameObject StorePopup;
    public GameObject Camera;
    public WeaponStatHudController StatController;
    public Button BuyUpgradeBtn;
    public Button BuyWeaponBtn;
    public Button ChangeWeaponBtn;
    public Button MuzzleBtn;
    public Button AmmoBtn;
    public Button GripBtn;
    public Button ScopeBtn;
    public Button BodyBtn;
    public Button ClipBtn;
    public Button BuyBtn;

    /// <summary>
    /// Yaw in degrees around the world Y axis that the model eases toward. It is never wrapped, so
    /// it simply keeps accumulating.
    /// </summary>
    private float weaponTargetAngle;
    private Vector3 tempVector;
    private ScreenManager ScreenMngr;
    private WeaponsManager WeaponsMngr;
    /// <summary>
    /// Camera transition state. Update blends from StartPos/StartRot to the target over 0.6 s
    /// measured from CamTargetTime, so every retarget first captures the current pose as the new
    /// start.
    /// </summary>
    private bool IsThereCameraTarget;
    private float CamTargetTime;
    private Vector3 StartPos;
    private Quaternion StartRot;
    /// <summary>
    /// Default camera position, which RemoveCameraTarget restores. TargetRot is the tilt used only
    /// while a part is targeted.
    /// </summary>
    private Vector3 TargetPos = new Vector3(360, 0, -1000);
    private Vector3 TargetRot = new Vector3(25, 0, 0);
    private float CameraMoveSmooth = 3f;
    void Start()
    {
        
        ScreenMngr = GameObject.FindWithTag("MainScripts").GetComponent<ScreenManager>();
        WeaponsMngr = GameObject.FindWithTag("MainScripts").GetComponent<WeaponsManager>();
        ScreenMngr.ActiveScreen = Enums.Screen.Weapon;
        // The model is loaded by rifle name from Resources/WeaponScreenWeapons, so every rifle
        // name needs a prefab of the same name there.
        SelectedWeapon = Instantiate(Resources.Load("WeaponScreenWeapons/" + WeaponsMngr.SelectedWeapon.Name)) as GameObject;
        BottomMenuAC.SetBool("IsOpen",true);
        StartPos = Camera.transform.position;
        StartRot = Camera.transform.rotation;


        
        //Dragunov SVD
        if (PlayerPrefs.GetString("PurchasedWeaponNameDragunov SVD", "false") != "false")
        {
            // A missing key reads as "false" and is skipped. Only the exact string "true" marks
            // the rifle bought; any other saved value leaves Purchased untouched. Each rifle below
            // follows the same pattern.
            if (PlayerPrefs.GetString("PurchasedWeaponNameDragunov SVD") == "true")
            {
                Weapon weapon = WeaponsMngr.GetWeaponWithName("Dragunov SVD");
                weapon.Purchased = true;
            }
        }
        else
        {
        }

        //M21            
        if (PlayerPrefs.GetString("PurchasedWeaponNameM21", "false") != "false")
        {
            if (PlayerPrefs.GetString("PurchasedWeaponNameM21") == "true")
            {
                Weapon weapon = WeaponsMngr.GetWeaponWithName("M21");
                weapon.Purchased = true;
            }
        }
        else
        {
        }
        //AS50            
        if (PlayerPrefs.GetString("PurchasedWeaponNameAS50", "false") != "false")
        {
            if (PlayerPrefs.GetString("PurchasedWeaponNameAS50") == "true")
            {
                Weapon weapon = WeaponsMngr.GetWeaponWithName("AS50");
                weapon.Purchased = true;
            }
        }
        else
        {
        }

        //AWM            
        if (PlayerPrefs.GetString("PurchasedWeaponNameAWM", "false") != "false")
        {
            if (PlayerPrefs.GetString("PurchasedWeaponNameAWM") == "true")
            {
                Weapon weapon = WeaponsMngr.GetWeaponWithName("AWM");
                weapon.Purchased = true;
            }
        }
        else
        {
        }

        //M89SR            
        if (PlayerPrefs.GetString("PurchasedWeaponNameM89SR", "false") != "false")
        {
            if (PlayerPrefs.GetString("PurchasedWeaponNameM89SR") == "true")
            {
                Weapon weapon = WeaponsMngr.GetWeaponWithName("M89SR");
                weapon.Purchased = true;
            }
        }
        else
        {
        }
        

    }
    public void UpdateWeaponObj(string name)
    {
        
        // Keep the old model's rotation so the swap does not snap the view back to the default
        // angle. The stat HUD is then pointed at the same name.
        Quaternion rotation = SelectedWeapon.transform.rotation;
        Destroy(SelectedWeapon);
        SelectedWeapon = Instantiate(Resources.Load("WeaponScreenWeapons/" + name)) as GameObject;
        SelectedWeapon.transform.rotation = rotation;
        StatController.UpdateWeaponData(name);
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetAxis("Horizontal") != 0)
        {
            // Full axis input turns the model 200 degrees per second, so holding right for 0.5 s
            // adds 100 degrees.
            weaponTargetAngle += Input.GetAxis("Horizontal") * 200 * Time.deltaTime;
        }

        // Touch Input
        if (Input.touchCount > 0)
        {
            // Handle finger movements based on TouchPhase
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 touchDeltaPos = Input.GetTouch(0).deltaPosition;
                // Dragging left raises the angle. For example, a −10 px move in a 1/60 s frame
                // adds 10 × 30 / 60 = 5 degrees.
                weaponTargetAngle -= touchDeltaPos.x * 30 * Time.deltaTime;
            }
        }
        if (ScreenMngr.ActiveScreen == Enums.Screen.WeaponUpgrade)
        {
            // While upgrading, the rifle is forced to face forward so the part close-ups set by
            // SetCameraTarget line up with the model.
            weaponTargetAngle = 0;
        }
        
        // A Lerp factor of deltaTime × 3 closes about 5% of the remaining turn per frame at 60
        // fps, which gives an ease-out rather than a fixed speed.
        SelectedWeapon.transform.rotation = Quaternion.Lerp(SelectedWeapon.transform.rotation, Quaternion.AngleAxis(weaponTargetAngle, new Vector3(0,1,0)), Time.deltaTime * 3);
    
        if(IsThereCameraTarget == true)
        {
            // Progress runs from 0 to 1 over 0.6 s after CamTargetTime; for example, 0.3 s in
            // gives 0.5. Unity's Lerp clamps t, so the camera then holds at the target. Until a
            // target is first set, CamTargetTime is 0, so the camera settles at the default pose
            // once Time.time passes 0.6 s.
            float percentage = ((Time.time - CamTargetTime) * 1f) / 0.6f;
            Camera.transform.rotation = Quaternion.Lerp(StartRot, Quaternion.Euler(TargetRot), percentage );
            Camera.transform.position = Vector3.Lerp(StartPos, TargetPos,  percentage );
        }
        else
        {
            float percentage = ((Time.time - CamTargetTime) * 1f) / 0.6f;
            // Without a target the rotation returns to zero, while the position heads to the
            // default TargetPos that RemoveCameraTarget restored.
            Camera.transform.rotation = Quaternion.Lerp(StartRot, Quaternion.Euler(new Vector3(0,0,0)), percentage);
            Camera.transform.position = Vector3.Lerp(StartPos, TargetPos, percentage);
        }
    }

    public void SetCameraTarget(Enums.Upgrade target)
    {
        StartPos = Camera.transform.position;
        StartRot = Camera.transform.rotation;
        // The model needs a child named exactly as the enum value (Muzzle, Ammo, Grip, Scope,
        // Body, Clip). The camera is placed at a fixed offset from that child.
        TargetPos = SelectedWeapon.transform.Find(target.ToString()).transform.position + new Vector3(40,110,-200);
        IsThereCameraTarget = true;
        CamTargetTime = Time.time;
        
    }

    public void RemoveCameraTarget()
    {
        StartPos = Camera.transform.position;
        StartRot = Camera.transform.rotation;
        IsThereCameraTarget = false;
        TargetPos = new Vector3(360, 0, -1000);
        CamTargetTime = Time.time;
    }

    public void OpenUpgradeScreen()
    {

        BottomMenuAC.SetBool("IsOpen", false);
        BottomMenuAC.SetBool("IsDelayedOpen",false);
        UpgradeMenuAC.SetBool("IsDelayedOpen", true);
        // Setting this makes Update hold the rifle at angle 0 and tells BackClicked which view to
        // undo.
        ScreenMngr.ActiveScreen = Enums.Screen.WeaponUpgrade;

        CheckAvailableUpdates();
    }

    public void OpenWeaponBuyScreen()
    {
        BottomMenuAC.SetBool("IsOpen", false);
        BottomMenuAC.SetBool("IsDelayedOpen", false);
        WeaponListAC.SetBool("IsDelayedOpen", true);
        ScreenMngr.ActiveScreen = Enums.Screen.WeaponBuy;
    }

    public void OpenSettingsPopup()
    {
        Instantiate(SettingsPopup);
    }

    public void OpenStorePopup()
    {
        Instantiate(StorePopup);
    }

    public void GoToMissionScreen()
    {
        BottomMenuAC.SetBool("IsOpen", false);
        BottomMenuAC.SetBool("IsDelayedOpen", false);
        // The coroutine waits 0.5 s so the menu close animation plays before the scene is
        // replaced.
        StartCoroutine(GoToMissionScreen(0.5f));
    }

    public void BackClicked()
    {
        switch (ScreenMngr.ActiveScreen)
        {
            // From the root weapon view, back leaves the scene after the menu has closed.
            case Enums.Screen.Weapon:
                BottomMenuAC.SetBool("IsOpen", false);
                BottomMenuAC.SetBool("IsDelayedOpen", false);
                StartCoroutine(GoToMainMenu(0.5f));
                break;

            case Enums.Screen.WeaponUpgrade:
                BottomMenuAC.SetBool("IsDelayedOpen", true);
                UpgradeMenuAC.SetBool("IsDelayedOpen", false);
                UpgradeMenuAC.SetBool("IsOpen", false);
                StatController.ResetWeaponData();
                ScreenMngr.ActiveScreen = Enums.Screen.Weapon;
                // The upgrade buy button and the camera zoom belong only to the upgrade view, so
                // both are undone here.
                BuyUpgradeBtn.gameObject.SetActive(false);
                RemoveCameraTarget();
                break;

            case Enums.Screen.WeaponBuy:
                BottomMenuAC.SetBool("IsDelayedOpen", true);
                WeaponListAC.SetBool("IsDelayedOpen", false);
                WeaponListAC.SetBool("IsOpen", false);
                StatController.ResetWeaponData();
                ScreenMngr.ActiveScreen = Enums.Screen.Weapon;
                BuyWeaponBtn.gameObject.SetActive(false);
                ChangeWeaponBtn.gameObject.SetActive(false);
                // Browsing may have swapped in another rifle's model, so restore the one actually
                // selected. This also resets the HUD to that rifle.
                UpdateWeaponObj(WeaponsMngr.SelectedWeapon.Name);

                break;

        }
    }
    IEnumerator GoToMainMenu(float time)
    {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("MainMenu");
    }

    IEnumerator GoToMissionScreen(float time)
    {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("MissionScreen");
    }

    public void CheckAvailableUpdates()
    {
        // A part button is enabled only when its upgrade table has an entry for the next level.
        // For example, Muzzle at level 2 needs key 3; at the last level no such key exists and the
        // button is disabled.
        MuzzleBtn.interactable = WeaponsMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Muzzle].ContainsKey(WeaponsMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Muzzle] + 1);
        AmmoBtn.interactable = WeaponsMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Ammo].ContainsKey(WeaponsMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Ammo] + 1);
        GripBtn.interactable = WeaponsMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Grip].ContainsKey(WeaponsMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Grip] + 1);
        ScopeBtn.interactable = WeaponsMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Scope].ContainsKey(WeaponsMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Scope] + 1);
        BodyBtn.interactable = WeaponsMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Body].ContainsKey(WeaponsMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Body] + 1);
        ClipBtn.interactable = WeaponsMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Clip].ContainsKey(WeaponsMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Clip] + 1);
    }
}
