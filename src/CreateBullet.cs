/*
 * Runs a slow-motion bullet shot and counts hits by kind against the active mission's targets.
 * Start reads the "mode" preference. Free mode shows a single score and hides every per-kind
 * counter. Otherwise it loads the required counts from LevelsManager.Instance.ActiveMission and
 * shows only the kinds whose requirement is above zero. FireBullet freezes scaled time and sets
 * State to 1. Update then animates the bullet in unscaled time and calls Finished, which adds to
 * the counts, restores time, removes the bullet and the "bombedcar" object, and calls bitti once
 * every requirement is met. The deger tag set through value() picks both the counter and the
 * amount.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CreateBullet : MonoBehaviour {

    /// <summary>
    /// Running hit counts per kind. In Finished and shootthecar, degerdestroy grows with every
    /// vehicle hit, so it is the total across kinds. tutorialshoot and bolumbittimi add to degercar
    /// only.
    /// </summary>
    public int degercar;
    public int degertruck;
    public int degerbus;
    public int degerairplane;
    public int degerdestroy;

    public Text carscoretext;
    /// <summary>
    /// Required car count from the active mission. In the "tutorial" scene, Update overwrites it
    /// every frame with the seconds left.
    /// </summary>
    public float gerekencarskor;
    public Text cargerekenskortext;

    public Text truckscoretext;
    public float gerekentruckskor;
    public Text truckgerekenskortext;

    public Text busscoretext;
    public float gerekenbusskor;
    public Text busgerekenskortext;

    public Text airplanescoretext;
    public float gerekenairplaneskor;
    public Text airplanegerekenskortext;

    public Text destroyscoretext;
    public float gerekendestroyskor;
    public Text destroygerekenskortext;

    /// <summary>
    /// Kind tag of the current target, set through value(). "car", "truck", "bus" and "airplane"
    /// select a counter, and hesapla also turns number words into amounts. The initial "0" matches
    /// no scoring branch, so it changes no counter.
    /// </summary>
    public string deger = "0";
    private GameObject Bullet;
    private Transform Model;
    private Camera BulletCam;
    /// <summary>
    /// Set by FireBullet and not cleared in this class, so after the first shot Update reaches the
    /// State switch on every frame. State 3 matching no case is what stops the animation.
    /// </summary>
    private bool IsFired = false;
    /// <summary>
    /// Unscaled time at which the current animation phase began. It is reset when State moves from
    /// 1 to 2.
    /// </summary>
    private float StartTime = 0.0f;
    private Quaternion StartRot;
    private Vector3 StartPos;
    private Vector3 TargetPos;
    public PlayScreenController PlayScreenCtrl;
    public SuccessHud Succsshud;

    /// <summary>
    /// 0 before any shot, 1 while the bullet slides forward from behind its start, 2 while it flies
    /// to the target, and 3 once Finished has run.
    /// </summary>
    int State = 0;

    Vector3 BulletInitialPos;
    Vector3 CamMaxPos;
    float Distance = 0;
    /// <summary>
    /// Length of phase 2 in that phase's own timer units: Distance divided by 10.
    /// </summary>
    float StartToTargetTime = 0;
    public GameObject bullethole;

    /// <summary>
    /// Static, so the free-mode score is shared by every instance and persists across scene loads.
    /// Start resets it only in free mode.
    /// </summary>
    public static int degerscore;
    public Text scoretext;

    public GameObject scoreimage;

    public GameObject carimage;
    public GameObject truckimage;
    public GameObject busimage;
    public GameObject destroyimage;
    public GameObject airplaneimage;

    public GameObject carcorrect;
    public GameObject truckcorrect;
    public GameObject buscorrect;
    public GameObject destroycorrect;
    public GameObject airplanecorrect;

    /// <summary>
    /// Projected counts that shootthecar uses to test whether one more hit would complete the
    /// mission before the real counters are touched.
    /// </summary>
    public float degertruckclone;
    public float degercarclone;
    public float degerairplaneclone;
    public float degerdestroyclone;
    public float degerbusclone;

    /// <summary>
    /// Tutorial countdown in seconds, reduced by scaled deltaTime in Update.
    /// </summary>
    private float timeLeft = 60.0f;

    private UnityEngine.SceneManagement.Scene scene;

    public GameObject explosion;

    void Start()
    {
        // Tick marks and the free-mode score start hidden; the scoring methods turn them on later.
        carcorrect.SetActive(false);
        truckcorrect.SetActive(false);
        destroycorrect.SetActive(false);
        buscorrect.SetActive(false);
        airplanecorrect.SetActive(false);
        scoreimage.SetActive(false);
        scoretext.enabled = false;
        scene = SceneManager.GetActiveScene();

        // The camera is found by tag. If no object tagged "BulletCam" exists, the lookup is null
        // and GetComponent throws here.
        BulletCam = GameObject.FindGameObjectWithTag("BulletCam").GetComponent<Camera>();

        // Any mode other than "free" takes the mission branch.
        string mode = PlayerPrefs.GetString ("mode");
        if (mode == "free") {
			scoreimage.SetActive (true);
			scoretext.enabled = true;
            // This is the only place the class resets the static score, so other modes keep
            // whatever value it already had.
            degerscore = 0;


			print("tutorial");
			destroyimage.SetActive (false);
			destroygerekenskortext.enabled = false;
			destroyscoretext.enabled = false;


			carimage.SetActive (false);
			cargerekenskortext.enabled = false;
			carscoretext.enabled = false;


			truckimage.SetActive (false);
			truckgerekenskortext.enabled = false;
			truckscoretext.enabled = false;


			busimage.SetActive (false);
			busgerekenskortext.enabled = false;
			busscoretext.enabled = false;

			airplaneimage.SetActive (false);
			airplanegerekenskortext.enabled = false;
			airplanescoretext.enabled = false;
		}else{
			// A requirement of zero hides that kind's counter. Zero also passes the completion
			// test at once, since the counts never go below zero.
			gerekendestroyskor = LevelsManager.Instance.ActiveMission.destroy;
			gerekenbusskor = LevelsManager.Instance.ActiveMission.bus;
			gerekentruckskor = LevelsManager.Instance.ActiveMission.truck;
			gerekencarskor = LevelsManager.Instance.ActiveMission.car;
			gerekenairplaneskor = LevelsManager.Instance.ActiveMission.airplane;


			if(gerekendestroyskor > 0){
				destroyimage.SetActive (true);
				// The requirement is shown as "/N" next to the count. A destroy requirement of 5
				// shows "0" and "/5".
				destroygerekenskortext.text = "/" + gerekendestroyskor.ToString ();
				destroyscoretext.text = "0";
			}else{
				destroyimage.SetActive (false);
				destroygerekenskortext.enabled = false;
				destroyscoretext.enabled = false;
			}
				

			if(gerekencarskor > 0){
				carimage.SetActive (true);
				cargerekenskortext.text = "/" + gerekencarskor.ToString ();
				carscoretext.text = "0";
			}else{
				carimage.SetActive (false);
				cargerekenskortext.enabled = false;
				carscoretext.enabled = false;
			}

			if(gerekentruckskor > 0){
				truckimage.SetActive (true);
				truckgerekenskortext.text = "/" + gerekentruckskor.ToString ();
				truckscoretext.text = "0";
			}else{
				truckimage.SetActive (false);
				truckgerekenskortext.enabled = false;
				truckscoretext.enabled = false;
			}

			if(gerekenbusskor > 0){
				busimage.SetActive (true);
				busgerekenskortext.text = "/" + gerekenbusskor.ToString ();
				busscoretext.text = "0";
			}else{
				busimage.SetActive (false);
				busgerekenskortext.enabled = false;
				busscoretext.enabled = false;
			}

			if(gerekenairplaneskor > 0){
				airplaneimage.SetActive (true);
				airplanegerekenskortext.text = "/" + gerekenairplaneskor.ToString ();
				airplanescoretext.text = "0";
			}else{
				airplaneimage.SetActive (false);
				airplanegerekenskortext.enabled = false;
				airplanescoretext.enabled = false;
			}

		}
    }
    /// <summary>
    /// Positions are computed in the bullet's local frame along its forward axis. The bullet starts
    /// 0.8 units behind StartPosition (BulletInitialPos), and phase 1 carries it to 0.6 units ahead
    /// (StartPos). The camera starts behind it and to its left. A 50-unit shot gives
    /// StartToTargetTime 5.
    /// </summary>
    public void FireBullet(Vector3 StartPosition, Vector3 TargetPosition, Quaternion Rot)
    {
        // Setting timeScale to 0 freezes everything driven by scaled time. The bullet animation
        // uses unscaled time, so it still runs, and Finished sets the scale back to 1.
        Time.timeScale = 0;
        BulletCam.enabled = true;
        // Finished and tutorialshoot later invoke BulletCamDeactivated on the same controller.
        PlayScreenCtrl.BulletCamActivated();
        BulletCam.transform.rotation = Rot;
        Bullet = Instantiate(Resources.Load("Bullet")) as GameObject;
        // The child named "Model" is the part that spins. Update reads it on every frame of the
        // animation.
        Model = Bullet.transform.Find("Model");

        Bullet.transform.rotation = Rot;
        Bullet.transform.position = StartPosition;

        // TransformPoint is called only after the rotation and position are set, so these points
        // lie along the aimed direction from StartPosition.
        BulletInitialPos = Bullet.transform.TransformPoint(new Vector3(0, 0, -0.8f));
        StartPos = Bullet.transform.TransformPoint(new Vector3(0, 0, 0.6f));
        Bullet.transform.position = BulletInitialPos;

        // Distance is measured from StartPosition, not StartPos, so the flight length includes the
        // extra 0.6 units.
        Distance = Vector3.Distance(StartPosition, TargetPosition);
        StartToTargetTime = Distance / 10f;

        CamMaxPos = Bullet.transform.TransformPoint(new Vector3(0, 0, -3));

        BulletCam.transform.position = Bullet.transform.TransformPoint(new Vector3(-0.30f, 0, -0.35f));
        IsFired = true;
        StartTime = Time.unscaledTime;
        TargetPos = TargetPosition;
        // State is set last, and this is what arms the animation in Update.
        State = 1;
    }

    
    /// <summary>
    /// Stores the kind tag that hesapla and every scoring method read.
    /// </summary>
    public void value(string val){
        deger = val;
    }

    void Update()
    {

        // In the "tutorial" scene, once the game has started, timeLeft is written to
        // gerekencarskor and shown with format "00", which rounds. For example, 42.7 seconds shows
        // "/43". After timeLeft drops below zero, tutorialbitti receives the car count on every
        // frame.
        if(scene.name == "tutorial"){
            if(PlayScreenCtrl.IsGameStarted == true){
                if(timeLeft < 0){	
                    PlayScreenCtrl.tutorialbitti(degercar);
                }else{
                    // Scaled time is used here, so the countdown pauses while FireBullet holds
                    // timeScale at 0.
                    timeLeft -= Time.deltaTime;
                    gerekencarskor = timeLeft;
                    cargerekenskortext.text = "/" + gerekencarskor.ToString("00");
                }
            }
        }


        if (!IsFired)
            return;

        // Camera offsets in the bullet's local frame. During flight the camera moves from
        // CamNewPos toward CamFinishPos.
        Vector3 CamNewPos = new Vector3(-0.15f, 0, -.35f);
        Vector3 CamFinishPos = new Vector3(0.06f, 0, -.15f);
        switch (State)
        {
            case 1:
                {
                    // The phase 1 timer runs at twice real time and fracJourney is timer/2, so
                    // fracJourney equals the elapsed seconds. The bullet reaches StartPos after 1
                    // second, and the phase ends when timer passes 2, also at 1 second. Lerp
                    // clamps t at 1.
                    float timer = (Time.unscaledTime - StartTime) * 2;
                    float fracJourney = timer / 2;
                    Bullet.transform.position = Vector3.Lerp(BulletInitialPos, StartPos, fracJourney);

                    Vector3 CurRot = Model.transform.localRotation.eulerAngles;
                    // Adds 2 degrees of roll on each frame, so the spin speed depends on the frame
                    // rate.
                    Model.localRotation = Quaternion.Euler(CurRot.x, CurRot.y, CurRot.z + 2f);

                    BulletCam.transform.position = Bullet.transform.TransformPoint(CamNewPos);

                    if (timer > 2)
                    {
                        State = 2;
                        StartTime = Time.unscaledTime;
                    }
                }
                break;


            case 2:
                {
                    // The phase 2 timer runs at three times real time. With StartToTargetTime
                    // equal to Distance/10, the flight takes Distance/30 seconds; a 30-unit shot
                    // flies for 1 second.
                    float timer = (Time.unscaledTime - StartTime) * 3;
                    float fracJourney = timer / StartToTargetTime;
                    Bullet.transform.position = Vector3.Lerp(StartPos, TargetPos, fracJourney);

                    Vector3 CurRot = Model.transform.localRotation.eulerAngles;
                    Model.localRotation = Quaternion.Euler(CurRot.x, CurRot.y, CurRot.z + 2f);

                    // The camera stops following 0.2 timer units before arrival, so it holds still
                    // while the bullet reaches the target. Its offset covers at most 90% of the
                    // way to CamFinishPos.
                    if (timer < StartToTargetTime - 0.2f)
                    {
                        Vector3 CamPos = Vector3.Lerp(CamNewPos, CamFinishPos, fracJourney * .9f);
                        BulletCam.transform.position = Bullet.transform.TransformPoint(CamPos);
                    }

                    // Finished runs only once, because State 3 matches no case on later frames.
                    if (timer > StartToTargetTime)
                    {
                        State = 3;

                        Finished();
                    }
                }
                break;
        }
    }

    //makineli tüfek atış bittiğinde bu çağırılıyor
    void Finished()
    {
        // Each vehicle branch adds hesapla(), which is 1 for these tags, to that kind's count and
        // to degerdestroy. Any other deger changes no count but still runs the cleanup below.
        if (deger == "truck"){
            int hesap = hesapla();
            degerdestroy += hesap;
            degerbus += 0;
            degercar += 0;
            degerairplane += 0;
            degertruck += hesap;

            // The text updates only while the count is at or under the requirement. With "/5", a
            // sixth hit leaves "5" on screen.
            if(degertruck <= gerekentruckskor){
                truckscoretext.text = degertruck.ToString();
            }
            if(degerdestroy <= gerekendestroyskor){
                destroyscoretext.text = degerdestroy.ToString();
            }

            // The kind's tick appears on any hit when that kind has a requirement, even before it
            // is met. The destroy tick appears whenever this branch runs.
            if(gerekentruckskor > 0){
                if(!truckcorrect.activeSelf){
                    truckcorrect.SetActive(true);
                }
            }
			if(!destroycorrect.activeSelf){					
				destroycorrect.SetActive(true);
			}
        }else if(deger == "car"){
            int hesap = hesapla();
            degerdestroy += hesap;
            degercar += hesap;
            degertruck += 0;
            degerbus += 0;
            degerairplane += 0;


            if(degercar <= gerekencarskor){
                carscoretext.text = degercar.ToString();
            }
            if(degerdestroy <= gerekendestroyskor){
                destroyscoretext.text = degerdestroy.ToString();
            }

            if(gerekencarskor > 0){
                if(!carcorrect.activeSelf){
                    carcorrect.SetActive(true);
                }
            }
            
            if(!destroycorrect.activeSelf){
                destroycorrect.SetActive(true);
            }
        }else if(deger == "bus"){
            int hesap = hesapla();
            degerdestroy += hesap;
            degerbus += hesap;
            degertruck += 0;
            degercar += 0;
            degerairplane += 0;

            if(degerbus <= gerekenbusskor){
                busscoretext.text = degerbus.ToString();
            }
            if(degerdestroy <= gerekendestroyskor){
                destroyscoretext.text = degerdestroy.ToString();
            }

            if(gerekenbusskor > 0){
                if(!buscorrect.activeSelf){
                    buscorrect.SetActive(true);
                }
            }
			if(!destroycorrect.activeSelf){					
				destroycorrect.SetActive(true);
			}

        }else if(deger == "airplane"){
            int hesap = hesapla();
            degerdestroy += hesap;
            degerairplane += hesap;
            degertruck += 0;
            degerbus += 0;
            degercar += 0;

            if(degerairplane <= gerekenairplaneskor){
                airplanescoretext.text = degerairplane.ToString();
            }
            if(degerdestroy <= gerekendestroyskor){
                destroyscoretext.text = degerdestroy.ToString();
            }

            if(gerekenairplaneskor > 0){
                if(!airplanecorrect.activeSelf){
                    airplanecorrect.SetActive(true);
                }
            }
			if(!destroycorrect.activeSelf){					
				destroycorrect.SetActive(true);
			}

        }

		// Restores the time scale that FireBullet set to 0.
		Time.timeScale = 1;

        Model.gameObject.SetActive(false);
        // Invoke waits 0.5 seconds of scaled time, which now runs again.
        PlayScreenCtrl.Invoke("BulletCamDeactivated", 0.5f);
        Destroy(Bullet);
        // The hit target is the object tagged "bombedcar". Destroy takes effect at the end of the
        // frame, so its position can still be read for the explosion, which is placed 1.2 units
        // above it.
        GameObject bomba = GameObject.FindWithTag("bombedcar");
        bomba.GetComponent<Renderer>().enabled = true;
        Destroy(bomba.gameObject);
        GameObject explosionInstance = Instantiate(explosion, new Vector3(bomba.gameObject.transform.position.x,bomba.gameObject.transform.position.y + 1.2f,bomba.gameObject.transform.position.z), Quaternion.identity);


        // The mission completes only when every count meets its requirement. Kinds with a
        // requirement of 0 always pass.
        if (gerekencarskor <= degercar && gerekentruckskor <= degertruck && gerekendestroyskor <= degerdestroy && gerekenbusskor <= degerbus && gerekenairplaneskor <= degerairplane){
            PlayScreenCtrl.bitti();
        }
    }

    /// <summary>
    /// Adds a fixed 10 to the car count regardless of deger, then restores time, schedules camera
    /// deactivation and calls guncelle on the hud.
    /// </summary>
    public void tutorialshoot(){
        print(scene.name);
        int hesap = 10;
        degercar += hesap;
        carscoretext.text = degercar.ToString();

        Time.timeScale = 1;
        PlayScreenCtrl.Invoke("BulletCamDeactivated", 0.5f);
        Succsshud.guncelle();
    }

    /// <summary>
    /// Free-mode scoring: each vehicle tag adds 10 to the static score, and any other deger adds
    /// nothing.
    /// </summary>
    public void freeshootthecar(){
        if(deger == "truck"){
            degerscore+= 10;
            scoretext.text = degerscore.ToString();
        }else if(deger == "car"){
            degerscore+= 10;
            scoretext.text = degerscore.ToString();
        }else if(deger == "bus"){
            degerscore+= 10;
            scoretext.text = degerscore.ToString();
        }else if(deger == "airplane"){
            degerscore+= 10;
            scoretext.text = degerscore.ToString();
        }
    }

    /// <summary>
    /// Adds hesapla() to copies of the counts to test whether this hit would complete the mission.
    /// If so, it returns true and changes no real count. Otherwise it applies the hit directly,
    /// shows ticks for kinds now met, sets timeScale to 1 and returns false. Example: with car
    /// required 3, car count 2, deger "car" and every other kind met, the clone reaches 3 and the
    /// method returns true.
    /// </summary>
    public bool shootthecar(){
        bool testresult = false;
        // The clones are zeroed first, so a deger that matches no branch leaves every real count
        // unchanged and returns false.
        degertruckclone = 0;
        degercarclone = 0;
        degerairplaneclone = 0;
        degerdestroyclone = 0;
        degerbusclone = 0;

        if (deger == "truck"){
            int hesap = hesapla();
            degertruckclone = degertruck + hesap;
            degerdestroyclone = degerdestroy + hesap;
            degercarclone = degercar;
            degerairplaneclone = degerairplane;
            degerbusclone = degerbus;
            if (gerekencarskor <= degercarclone && gerekentruckskor <= degertruckclone && gerekendestroyskor <= degerdestroyclone && gerekenbusskor <= degerbusclone && gerekenairplaneskor <= degerairplaneclone)
			{
				testresult = true;
			}else{
				// Unlike Finished, here a tick appears only once the projected count meets a
				// requirement above zero.
				if(gerekentruckskor <= degertruckclone){
                    if(gerekentruckskor > 0){
                        if(!truckcorrect.activeSelf){
                            truckcorrect.SetActive(true);
                        }
                    }
                }
                if(gerekendestroyskor <= degerdestroyclone){
                    if(gerekendestroyskor > 0){
                        if(!destroycorrect.activeSelf){					
				            destroycorrect.SetActive(true);
			            }
                    }
                }
                // The real counts change only on this not-yet-complete path. The display still
                // stops at the requirement.
                degertruck += hesap;
                degerdestroy += hesap;
                if(degertruck <= gerekentruckskor){
                    truckscoretext.text = degertruck.ToString();
                }
                if(degerdestroy <= gerekendestroyskor){
                    destroyscoretext.text = degerdestroy.ToString();
                }
                print("burda");
                Time.timeScale = 1;
                Succsshud.guncelle();
                testresult = false;
            }
		}else if(deger == "car"){
            int hesap = hesapla();
            degercarclone = degercar + hesap;
            degerdestroyclone = degerdestroy + hesap;
            degertruckclone = degertruck;
            degerairplaneclone = degerairplane;
            degerbusclone = degerbus;
            if (gerekencarskor <= degercarclone && gerekentruckskor <= degertruckclone && gerekendestroyskor <= degerdestroyclone && gerekenbusskor <= degerbusclone && gerekenairplaneskor <= degerairplaneclone)
			{
				testresult = true;
			}else{
				if(gerekencarskor <= degercarclone){
                    if(gerekencarskor > 0){
                        if(!carcorrect.activeSelf) {
                            carcorrect.SetActive(true);
                        }
                    }
                }
                if(gerekendestroyskor <= degerdestroyclone){
                    if(gerekendestroyskor > 0){
                        if(!destroycorrect.activeSelf){					
				            destroycorrect.SetActive(true);
			            }
                    }
                }

                degercar += hesap;
                degerdestroy += hesap;
                if(degercar <= gerekencarskor){
                    carscoretext.text = degercar.ToString();
                }
                if(degerdestroy <= gerekendestroyskor){
                    destroyscoretext.text = degerdestroy.ToString();
                }
                Time.timeScale = 1;
                Succsshud.guncelle();
                testresult = false;
            }
		}else if(deger == "bus"){
            int hesap = hesapla();
            degerbusclone = degerbus + hesap;
            degerdestroyclone = degerdestroy + hesap;
            degertruckclone = degertruck;
            degerairplaneclone = degerairplane;
            degercarclone = degercar;
            if (gerekencarskor <= degercarclone && gerekentruckskor <= degertruckclone && gerekendestroyskor <= degerdestroyclone && gerekenbusskor <= degerbusclone && gerekenairplaneskor <= degerairplaneclone)
			{
				testresult = true;
			}else{
				if(gerekenbusskor <= degerbusclone){
                    if(gerekenbusskor > 0){
                        if(!buscorrect.activeSelf){
                            buscorrect.SetActive(true);
                        }
                    }
                }
                if(gerekendestroyskor <= degerdestroyclone){
                    if(gerekendestroyskor > 0 ){
                        if(!destroycorrect.activeSelf){					
				            destroycorrect.SetActive(true);
			            }
                    }
                }
                degerbus += hesap;
                degerdestroy += hesap;
                if(degerbus <= gerekenbusskor){
                    busscoretext.text = degerbus.ToString();
                }
                if(degerdestroy <= gerekendestroyskor){
                    destroyscoretext.text = degerdestroy.ToString();
                }
                print("burda");
                Time.timeScale = 1;
                Succsshud.guncelle();
                testresult = false;
            }
		}else if(deger == "airplane"){
            int hesap = hesapla();
            degerairplaneclone = degerairplane + hesap;
            degerdestroyclone = degerdestroy + hesap;
            degertruckclone = degertruck;
            degercarclone = degercar;
            degerbusclone = degerbus;
            if (gerekencarskor <= degercarclone && gerekentruckskor <= degertruckclone && gerekendestroyskor <= degerdestroyclone && gerekenbusskor <= degerbusclone && gerekenairplaneskor <= degerairplaneclone)
			{
				testresult = true;
			}else{
				if(gerekenairplaneskor <= degerairplaneclone){
                    if(gerekenairplaneskor > 0){
                        if(!airplanecorrect.activeSelf){
                            airplanecorrect.SetActive(true);
                        }
                    }
                }
                if(gerekendestroyskor <= degerdestroyclone){
                    if(gerekendestroyskor > 0){
                        if(!destroycorrect.activeSelf){					
				            destroycorrect.SetActive(true);
			            }
                    }
                }
                
                degerairplane += hesap;
                degerdestroy += hesap;
                if(degerairplane <= gerekenairplaneskor){
                    airplanescoretext.text = degerairplane.ToString();
                }
                if(degerdestroy <= gerekendestroyskor){
                    destroyscoretext.text = degerdestroy.ToString();
                }
                print("burda");
                Time.timeScale = 1;
                Succsshud.guncelle();
                testresult = false;
            }
		}
        return testresult;
    }

    /// <summary>
    /// Adds hesapla() to the car count whatever deger names. A number word such as "three" adds 3.
    /// </summary>
    public void bolumbittimi(){
        int hesap = hesapla();
        degercar += hesap;
        carscoretext.text = degercar.ToString();
    }

    /// <summary>
    /// Returns 1 once the car count meets the car requirement, otherwise 0. No other kind is
    /// checked. In the "tutorial" scene the requirement holds the remaining seconds.
    /// </summary>
    public int mermikontrol(){
        if(gerekencarskor <= degercar){
            return 1;
        }else{
            return 0;
        }
    }

    //mermilerde farklı sayı yapmak için bu hesap kullanılıyor
    public int hesapla(){
        // Number words "one" to "twelve" plus "fifteen" map to their values, each vehicle tag maps
        // to 1, and anything else, including the initial "0", maps to 0.
        int testsayi = 0;
        switch (deger)
		{
            case "fifteen":
                testsayi = 15;
                break;
            case "twelve":
                testsayi = 12;
                break;
            case "eleven":
                testsayi = 11;
                break;
            case "ten":
                testsayi = 10;
            break;
            case "nine":
                testsayi = 9;
                break;
            case "eight":
                testsayi = 8;
                break;
            case "seven":
                testsayi = 7;
                break;
            case "six":
                testsayi = 6;
                break;
            case "five":
                testsayi = 5;
                break;
            case "four":
                testsayi = 4;
                break;
            case "three":
                testsayi = 3;
                break;
            case "two":
                testsayi = 2;
                break;
            case "one":
                testsayi = 1;
                break;
            case "car":
                testsayi = 1;
                break;
            case "truck":
                testsayi = 1;
                break;
            case "bus":
                testsayi = 1;
                break;
            case "airplane":
                testsayi = 1;
                break;
            default :
                testsayi = 0;
                break;
		}
        return testsayi;
    }
}
