/*
 * Runs one play session. Awake looks up the shared managers on the object tagged MainScripts,
 * turns on the selected weapon's model, switches the music and schedules time to freeze 2.5
 * seconds in. Start reads the "mode" preference and seeds the countdown with 120 seconds in free
 * mode, or with the active mission's time otherwise. While IsGameStarted is true, Update counts
 * down and ends the round through SucceedMission in free mode or FailedMission with a timing
 * reason otherwise. The slider value, IsReloading and BulletCamActive together decide through
 * UpdateZoom which camera renders, and every scene-loading method sets Time.timeScale back to 1
 * before it leaves.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayScreenController : MonoBehaviour 
{
    /// <summary>
    /// Panels
    /// </summary>
    public GameObject SucceedPanel;
    public GameObject FailedPanel;
    public GameObject InfoPanel;

    public GameObject BackBtn;
    public GameObject Fade;

    public GameObject ZoomImage;
    public GameObject BulletBaseContainer;

    //Focus In - ZoomOut buttons
    public GameObject zoomingo;
    public GameObject zoomoutgo;
    public GameObject InfoButton;

    public bool IsGameStarted; //dis

    public bool IsReloading;

    //Buy Popup
    public GameObject EnergyBuyPopup;

    //Damage Alert Popup
    public GameObject DamageAlertPopup;

    City ActiveCity;
    LevelsManager LevelsMngr;
    MissionGroup ActiveMissionGroup;
    public Slider ZoomSlider;

    EnergyManager EnergyMngr;
    public SuccessHud sccedhud;
    CoinManager CoinMngr;
    public timer timerscript;
    LevelsManager LevelMngr;

    Camera MainCam;
    public Camera ZoomCam;
    float targetZoom;

    PlayerShooting PlyrShooting;
    GameObject Player;
    WeaponsManager WeaponsMngr;

    Camera BulletCam;
    bool BulletCamActive;

    PlayerLook PlyrLook;
    GameObject[] Targets;


    SoundManager SoundMngr;

    public Text InfoPanelPlayButtonText;
    bool DelayFade;

    void Awake()
    {
        target = GameObject.FindGameObjectWithTag("Target");
        SoundMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<SoundManager>();
        WeaponsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<WeaponsManager>();

        // Invoke runs on scaled time, so the freeze happens 2.5 game seconds in unless StartGame
        // or BackClicked cancels it first; the info panel opened in Start then waits with time
        // stopped.
        Invoke("SetTimeScaleToZero", 2.5f);
        Player = GameObject.FindGameObjectWithTag("Player");
        // Needs a child of WeaponHolder named exactly like the selected weapon; if Find returns
        // null, this line throws.
        Player.transform.Find("WeaponHolder").Find(WeaponsMngr.SelectedWeapon.Name).gameObject.SetActive(true);
        PlyrLook = Player.GetComponent<PlayerLook>();


        SoundMngr.Theme.Stop();
        SoundMngr.City.Play();

        ZoomCam = GameObject.FindGameObjectWithTag("ZoomCam").GetComponent<Camera>();


        //Focus in -ZoomOut false yap
        zoomingo.SetActive(false);
        zoomoutgo.SetActive(false);

        // The slider's top value is the weapon's maximum zoom step; UpdateZoom maps each step to a
        // field of view.
        ZoomSlider.maxValue = WeaponsMngr.SelectedWeapon.MaxZoom;
    }

    void SetTimeScaleToZero()
    {
        Time.timeScale = 0;
    }

    void Start()
    {
        LevelsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<LevelsManager>();
        UpdateMissionGroup(LevelsMngr.ActiveMissionGroup);
        UpdateCity(LevelsMngr.ActiveCity);

       string selweapon = PlayerPrefs.GetString("SelectedWeaponName", "Dragunov SVD");

        //*** Panels and Fade ***
        InfoPanel.SetActive(true);
        FailedPanel.SetActive(false);
        SucceedPanel.SetActive(false);

        EnergyMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<EnergyManager>();
        CoinMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<CoinManager>();
        LevelMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<LevelsManager>();
        //*** Get Cameras ***
        MainCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        //*** set zoom Cam ***
        ZoomCam.enabled = false;

        //*** set Bullet Cam ***
        BulletCam = GameObject.FindGameObjectWithTag("BulletCam").GetComponent<Camera>();
        BulletCam.enabled = false;
        // Any value other than "free" is treated as mission mode here and in every later mode
        // check.
        mode = PlayerPrefs.GetString("mode");


        if (mode == "free")
        {
            timeleft = 120f;
            // The "00" format rounds to whole seconds with at least two digits: 120 shows "120"
            // and 7.6 shows "08".
            timetext.text = timeleft.ToString("00");
       


        }
        else
        {
            timeleft = LevelsManager.Instance.ActiveMission.time;
            timetext.text = timeleft.ToString("00");
        }

    

        PlyrShooting = GameObject.FindGameObjectWithTag("WeaponBarrel").GetComponent<PlayerShooting>();

    }
    public GameObject target;
    void Update()
    {

        // SucceedMission sets DelayFade before it clears IsGameStarted, so the fade overlay keeps
        // its state during the 0.2-second wait until SuccessPanel clears the flag.
        if (!DelayFade)
        {
            Fade.SetActive(!IsGameStarted);
        }

        //*** Zoom Cam ***

        //New Zoom effect 03/03/16
        if (ZoomCam.enabled)
        {
            // Each frame closes a 10 × unscaled-delta share of the gap, so the easing still runs
            // when timeScale is 0; at 60 fps, going from 60 toward 45 moves first to 57.5.
            ZoomCam.fieldOfView += (targetZoom - ZoomCam.fieldOfView) * Time.unscaledDeltaTime * 10;
        }
        if (IsGameStarted)
        {



            // IsGameStarted is cleared in both branches, so each end of round is handled only
            // once.
            if (timeleft <= 0)
            {
                if (mode == "free")
                {
                    SucceedMission();
                    IsGameStarted = false;
                    
                }
                else
                {
                    FailedMission(Enums.GameOverType.Timing); 

                    IsGameStarted = false;
                }
            }
            else
            {
                // Time.deltaTime is 0 while timeScale is 0, so the countdown stands still while
                // paused or frozen.
                timeleft -= Time.deltaTime;
                timetext.text = timeleft.ToString("00");
            }



           
        } 
       

    }

    void FixedUpdate()
    {

    }

    #region Public Functions

    void UpdateCity(City city)
    {
        ActiveCity = city;
    }

    void UpdateMissionGroup(MissionGroup missionGroup)
    {
        ActiveMissionGroup = missionGroup;
    }


    /// <summary>
    /// Clears the pending freeze and restores timeScale, which otherwise carries into the next
    /// scene. Then it swaps the music back and returns to MainMenu in free mode or MissionScreen
    /// otherwise.
    /// </summary>
    public void BackClicked()
    {

        AdmobManager.Instance.showbanner();

        Time.timeScale = 1;
        CancelInvoke("SetTimeScaleToZero");
        InfoPanelPlayButtonText.text = LanguageManager.Instance.ActiveLanguage.Words["Resume"];
        SoundMngr.City.Stop();
        SoundMngr.Theme.Play();

        if(mode=="free")
        {
            SceneManager.LoadScene("MainMenu");
        }
        else
        {
            SceneManager.LoadScene("MissionScreen");
        }
    }

    #region Zoom/Shoot/Reload

    //*** Shoot *** (Click button)
    public void AttemptShoot() // dis
    {
        PlyrShooting.Shoot();
    }

    public void ReloadStarted() // dis
    {
        // While IsReloading is set, UpdateZoom forces the unzoomed view whatever the slider shows.
        IsReloading = true;
        UpdateZoom();
    }

    public void ReloadFinished()
    {
        IsReloading = false;
        // The re-zoom waits 0.1 s of scaled time after the reload ends.
        Invoke("UpdateZoom", .1f);
    }

    //*** Allow the Zoom cam ***
    public void UpdateZoom() // dis
    {
        // Reloading and an active bullet camera both count as value 1, the unzoomed case. Any
        // other value v aims the zoom camera at 60 - 7.5v degrees, for example v = 4 gives 30, and
        // Update then eases toward it.
        float value = IsReloading || BulletCamActive ? 1 : ZoomSlider.value;
        if (value == 1)
        {
            // The main camera stays off while the bullet camera is active.
            MainCam.enabled = BulletCamActive ? false : true;
            ZoomCam.enabled = false;
            ZoomImage.SetActive(false);

            //New Zoom effect 03/03/16
            ZoomCam.fieldOfView = 60;
        }
        else
        {
            MainCam.enabled = false;
            ZoomCam.enabled = true;
            ZoomImage.SetActive(true);

            //New Zoom effect 03/03/16
            targetZoom = 60 - value * 7.5f;
        }
    }

    //Focus in(zoom in)

    public void zoomin()
    {
        // At the maximum, nothing changes but the log. A step that reaches the maximum also
        // disables the zoom-in button. Any press that gets past the first check re-enables
        // zoom-out.
        if(ZoomSlider.value>=ZoomSlider.maxValue)
        {
            print("tıklanamaz");
           
        }
        else if (ZoomSlider.value >= ZoomSlider.maxValue-1)
        {
            ZoomSlider.value++;
            zoomingo.GetComponent<UnityEngine.UI.Button>().interactable = false;
        }

        else
        {
            ZoomSlider.value++;
        }
        if (!zoomoutgo.GetComponent<UnityEngine.UI.Button>().interactable)
        {
            zoomoutgo.GetComponent<UnityEngine.UI.Button>().interactable = true;
        }


    }
	//Focus out
    public void zoomout()
    {

        if (ZoomSlider.value <= ZoomSlider.minValue)
        {
            print("tıklanamaz");

        }
        else if (ZoomSlider.value <= ZoomSlider.minValue + 1)
        {
            // The step that lands on the minimum disables zoom-out and calls timerscript.sifirla.
            // Any press that gets past the first check re-enables zoom-in.
            ZoomSlider.value--;
            zoomoutgo.GetComponent<UnityEngine.UI.Button>().interactable = false;
            timerscript.sifirla();




        }

        else
        {
            ZoomSlider.value--;
        }
        if (!zoomingo.GetComponent<UnityEngine.UI.Button>().interactable)
        {
            zoomingo.GetComponent<UnityEngine.UI.Button>().interactable = true;
        }


    }

    //*** Set Bullet Cam Active ***
    public void BulletCamActivated() // dis
    {
        // The flag is set before UpdateZoom so that the call turns off both the main and zoom
        // cameras. This method does not enable BulletCam itself.
        BulletCamActive = true;

        UpdateZoom();

        PlyrLook.LockMove(true);
    }

    public void bitti()
    {
        SucceedMission();
    }
    public void tutorialbitti(int puan)
    {
        tutorialSucceedMission(puan);
    }

    public void isfinish (string value)
    {
        print(value);
    }

	//*** Set Bullet Cam Deactive ***
    public void BulletCamDeactivated() // dis
    {
        BulletCamActive = false;
        // After the bullet camera is turned off, UpdateZoom re-enables the main or zoom camera
        // from the slider, and player look is unlocked.
        BulletCam.enabled = false;

        UpdateZoom();

        PlyrLook.LockMove(false);
    }

    #endregion

    #region Start/Pause Game

    public void PauseMenu() // dis
    {
        Instantiate(DamageAlertPopup);
        AdmobManager.Instance.showbanner();
        // Clearing IsGameStarted stops the countdown and lets Update show the fade overlay.
        IsGameStarted = false;
        InfoPanel.SetActive(true);
        ZoomSlider.gameObject.SetActive(false);
        zoomingo.SetActive(false);
        zoomoutgo.SetActive(false);
        BulletBaseContainer.SetActive(false);
        Time.timeScale = 0f;
    }

    public void StartGame()
    {
        //*** Interstitial show hide ***
        AdmobManager.Instance.hidebanner();

        // Undoes PauseMenu and also serves for the first start. The play button text changes to
        // Resume so the info panel reads as a resume on later pauses.
        IsGameStarted = true;
        InfoPanel.SetActive(false);
        ZoomSlider.gameObject.SetActive(false);
        ZoomSlider.gameObject.SetActive(false);
        zoomingo.SetActive(true);
        zoomoutgo.SetActive(true);
        BulletBaseContainer.SetActive(true);
        Time.timeScale = 1;
        CancelInvoke("SetTimeScaleToZero");
        InfoPanelPlayButtonText.text = LanguageManager.Instance.ActiveLanguage.Words["Resume"];
    }




    #endregion

    #region Succeed/Failed Mission

    #region Failed Mission

    /// <summary>
    /// The reason is localized by using the enum member's name as the key, so
    /// Enums.GameOverType.Timing looks up "Timing" in Words.
    /// </summary>
    public void FailedMission(Enums.GameOverType type) 
    {
        Time.timeScale = 0;

        ZoomSlider.value = 1;

        FailedPanel.GetComponent<FailHud>().FailReasonText.text = LanguageManager.Instance.ActiveLanguage.Words[type.ToString()];

        FailPanel();

    }

    public void FailPanel()
    {
        FailedPanel.SetActive(true);
        if (IsGameStarted)
        {
            IsGameStarted = false;

        }
        ZoomSlider.gameObject.SetActive(false);
        zoomingo.SetActive(false);
        zoomoutgo.SetActive(false);
        BulletBaseContainer.SetActive(false);

        AdmobManager.Instance.ShowInterstitial();

    }

    #endregion

    #region Succeed Mission

    public void SucceedMission()
    {
        
        DelayFade = true;
        // Setting the slider to 1 puts it at the value UpdateZoom treats as unzoomed.
        ZoomSlider.value = 1;

        IsGameStarted = false;
        if(mode=="free")
        {
            // Free mode adds CreateBullet.degerscore straight to the coins. Mission mode adds the
            // SuccessHud total and marks the mission completed before kontrol and SaveGame, so the
            // saved state includes the completion.
            sccedhud.updatefree(CreateBullet.degerscore);
            CoinMngr.Coin += CreateBullet.degerscore;
            LevelMngr.SaveGame();
            StartCoroutine(SuccessPanel(0.2f));

        }
        else
        {
            CoinMngr.Coin += SucceedPanel.GetComponent<SuccessHud>().GetTotalReward();
            LevelMngr.ActiveMission.Completed = true; // Set mission as Completed 
            LevelMngr.kontrol();
            LevelMngr.SaveGame();
            StartCoroutine(SuccessPanel(0.2f));
        }
    }
    /// <summary>
    /// Tutorial variant: it adds the given points as coins and marks the mission completed before
    /// saving, without calling kontrol.
    /// </summary>
    public void tutorialSucceedMission(int gelenpuan)
    {
        DelayFade = true;

        IsGameStarted = false;

        CoinMngr.Coin += gelenpuan; // Increase player coins

        LevelMngr.ActiveMission.Completed = true; // Set mission as Completed 

        LevelMngr.SaveGame();


        StartCoroutine(SuccessPanel(0.2f));

    }

    IEnumerator SuccessPanel(float time)
    {
        // WaitForSeconds follows scaled time, so this wait only elapses while Time.timeScale is
        // above zero.
        yield return new WaitForSeconds(time);

        DelayFade = false;

        ZoomSlider.gameObject.SetActive(false);
        SucceedPanel.SetActive(true);
        zoomingo.SetActive(false);
        zoomoutgo.SetActive(false);
        BulletBaseContainer.SetActive(false);
        string rate = PlayerPrefs.GetString("");
        // DamageAlertPopup is created only when no "rate" key is saved. Writing the key stops it
        // from appearing again in later sessions.
        if (PlayerPrefs.HasKey("rate"))
        {

        }
        else
        {
            Instantiate(DamageAlertPopup);
            PlayerPrefs.SetString("rate", "okey");

        }

        AdmobManager.Instance.ShowInterstitial();


    }


    #endregion

    #endregion

    #region Scene Control

    public void GoToWeaponsScreen() 
    {
        // Time.timeScale is global and persists across scene loads, so it is reset to 1 before
        // each load.
        Time.timeScale = 1;
        SoundMngr.City.Stop();
        SoundMngr.Theme.Play();

        SceneManager.LoadScene("WeaponScreen");
    }

    public void GoToMissionsScreen()
    {
        Time.timeScale = 1;
        if(mode =="free")
        {
            SoundMngr.City.Stop();
            SoundMngr.Theme.Play();

            SceneManager.LoadScene("MainMenu");
        }
        else
        {
            SoundMngr.City.Stop();
            SoundMngr.Theme.Play();

            SceneManager.LoadScene("MissionScreen");
        }
        
    }

    public void GoToMissionsScreenads()
    {
        Time.timeScale = 1;

        // int.Parse throws if the text is not a plain integer. The value is stored under
        // "rewardadsgold" before the rewarded video starts, and the scene loads right after that
        // call.
        int income = int.Parse(kazanilanaltin.text);
        PlayerPrefs.SetInt("rewardadsgold", income);
        AdmobManager.Instance.ShowRewardedVideo();


        if (mode == "free")
        {
            SoundMngr.City.Stop();
            SoundMngr.Theme.Play();

            SceneManager.LoadScene("MainMenu");
        }
        else
        {
            SoundMngr.City.Stop();
            SoundMngr.Theme.Play();

            SceneManager.LoadScene("MissionScreen");
        }

    }

    /// <summary>
    /// Free mode reloads PlayScene. Otherwise the city Id picks the scene: city 0 with mission
    /// group 0 loads tutorial, and cities 0 through 4 load their play scenes. Any other Id loads
    /// nothing.
    /// </summary>
    public void RestartMissions() 
    {
        Time.timeScale = 1;
        if (mode == "free")
        {
            SceneManager.LoadScene("PlayScene");
        }
		//Second Scene
		else if(ActiveCity.Id == 0)
		{           
            if(ActiveMissionGroup.Id == 0)
            {
                SceneManager.LoadScene("tutorial");

            }
            else
            {
                SceneManager.LoadScene("PlayScene");
            }
		}
		
		//Third Scene
		else if(ActiveCity.Id == 1){
			SceneManager.LoadScene("PlayScene2");
			}
		
		//4th Scene
		else if(ActiveCity.Id == 2){
			SceneManager.LoadScene("PlayScene3");
			}
		
		//5th Scene
		else if(ActiveCity.Id == 3){
			SceneManager.LoadScene("PlayScene4");
			}
		else if (ActiveCity.Id == 4){
			SceneManager.LoadScene("PlayScene5");
			}

    }

    #endregion

    #region Targets

    /// <summary>
    /// Each call rescans the objects tagged Target, and each of them must carry a Citizen
    /// component. The result is true if any of them is not dead, and false when none are found.
    /// </summary>
    public bool IsThereAnyTargetAlive()
    {
        Targets = GameObject.FindGameObjectsWithTag("Target");
        Citizen temp_c;
        bool retVal = false;

        for (int i = 0; i < Targets.Length; i++) 
        {
            temp_c = Targets[i].GetComponent<Citizen>();
            if (!temp_c.IsDead) 
            {
                retVal = true;
            }
        }

        return retVal;
    }

    #endregion

    #endregion



    //Timer
    string mode;

    public Text kazanilanaltin;
    public Text timetext;
    /// <summary>
    /// Seconds left in the round; Start seeds it and Update counts it down.
    /// </summary>
    public float timeleft; // 1 dakika = 60 // 1,5 dakika = 90


}
