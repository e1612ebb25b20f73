/*
 * Mission selection screen that mirrors LevelsManager's active city, mission group and mission
 * into buttons and texts, slides in a map per city, and starts the matching scene. The navigation
 * buttons only forward to LevelsManager, whose change events, subscribed in Start and unsubscribed
 * in OnDestroy, then update the screen. ActiveCity, ActiveMissionGroup and ActiveMission are the
 * shared state each refresh reads.
 */
#pragma warning disable 
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MissionScreenController : MonoBehaviour
{
    private LevelsManager LevelsMngr;

    public Button CityBack;
    public Button CityNext;

    public Button LevelBack;
    public Button LevelNext;

    public Button StartBtn;
    public Button DamageRecommendedBtn;

    public Text CitySelect;

    public Text LevelHeader;
    public Text LevelNumberText;

    public Text MissionDescription;

    public Text EnergyConsumeText;
    public Text RewardCoinText;

    public Text CompletedText;

    public GameObject MapLayer;

    public GameObject EnergyBuyPopup;
    public GameObject DamageAlertPopup;
    public GameObject MissionDetail;

    /// <summary>
    /// Map objects in spawn order. The last one is the current city's map, and the earlier ones
    /// slide out and are destroyed once its tween ends.
    /// </summary>
    private ArrayList Maps = new ArrayList();
    private City ActiveCity;
    private MissionGroup ActiveMissionGroup;
    private Mission ActiveMission;
    private GameObject LastMap;
    private bool TweenMap;

    private EnergyManager EnergyMngr;
    private Scene scene;
    void Start()
    {    AdmobManager.Instance.showbanner();
        scene = SceneManager.GetActiveScene();
        LevelsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<LevelsManager>();
        LevelsMngr.baslat();
        EnergyMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<EnergyManager>();
        // The initial state goes through the handlers in city, group, mission order, because
        // UpdateMission and UpdateButtons read the city and group set first.
        LevelsMngr.UpdateSelectedMission();
        UpdateCity(LevelsMngr.ActiveCity);
        UpdateMissionGroup(LevelsMngr.ActiveMissionGroup);
        UpdateMission(LevelsMngr.ActiveMission);
        LevelsMngr.MissionChanged += UpdateMission;
        LevelsMngr.MissionGroupChanged += UpdateMissionGroup;
        LevelsMngr.CityChanged += UpdateCity;
        // Requested after subscribing, so any change events it raises reach the handlers.
        ChangeMissionGroup(1);
    }

    public void NextCity()
    {
        LevelsMngr.NextCity();
    }

    public void DamageRecommendedBtnClicked()
    {
        Instantiate(DamageAlertPopup);
    }

    public void PreviousCity()
    {
        LevelsMngr.PreviousCity();
    }

    public void NextMission()
    {
        LevelsMngr.NextMission();
    }

    public void PreviousMission()
    {
        LevelsMngr.PreviousMission();
    }

    public void ChangeMissionGroup(int id)
    {
        LevelsMngr.ChangeMissionGroup(id);
    }

    private void UpdateButtons()
    {
        // Each city arrow is enabled only when LevelsManager has a city with the adjacent Id.
        CityNext.interactable = LevelsMngr.GetCityWithId(ActiveCity.Id + 1) == null ? false : true;
        CityBack.interactable = LevelsMngr.GetCityWithId(ActiveCity.Id - 1) == null ? false : true;
        LevelBack.interactable = ActiveMission.Id > 0;
        // E.g. five missions with Id 4 gives 5 > 5, so next is disabled on the last mission.
        LevelNext.interactable = ActiveMissionGroup.Missions.Count > ActiveMission.Id + 1;
        // The warning button shows only when the mission's Health exceeds the selected weapon's
        // Damage.
        DamageRecommendedBtn.gameObject.SetActive(LevelsMngr.ActiveMission.Health > WeaponsManager.Instance.SelectedWeapon.Damage ? true : false);
    }

    private void UpdateCity(City city)
    {
        ActiveCity = city;
        CitySelect.text = ActiveCity.Name;

        if (ActiveCity.Id == 1)
        {
            MissionDetail.SetActive(false);
        }
        else
        {
            MissionDetail.SetActive(true);
        }

        GameObject new_map = Instantiate(Resources.Load("Maps/" + ActiveCity.Name)) as GameObject;
        new_map.transform.SetParent(MapLayer.transform);
        // A new map starts 994 units right of the newest existing map, or at the origin when there
        // are none, and Update slides it in.
        new_map.transform.localPosition = Maps.Count == 0 ? Vector3.zero : (Maps[Maps.Count - 1] as GameObject).transform.localPosition + new Vector3(994, 0, 0);
        new_map.transform.localScale = Vector3.one;
        Maps.Add(new_map);
        LastMap = new_map;
        TweenMap = true;
    }

    void Update()
    {
        // The city's group list is indexed by the active group's Id. Start is allowed only when
        // that group has basladimi set and the mission is its first or follows a completed one.
        if (ActiveCity.MissionGroups[ActiveMissionGroup.Id].basladimi == true)
        {
            StartBtn.interactable = ActiveMission.Id == 0 || ActiveMissionGroup.Missions[ActiveMission.Id - 1].Completed;
        }
        else
        {
            StartBtn.interactable = false;
        }

        if (TweenMap)
        {
            if (Vector3.Distance(LastMap.transform.localPosition, Vector3.zero) > 1)
            {
                LastMap.transform.localPosition = Vector3.Lerp(LastMap.transform.localPosition, Vector3.zero, Time.deltaTime * 5f);
                // Earlier maps are kept 990 units left of their successor so they scroll out
                // alongside the new one.
                for (int i = 0; i < Maps.Count - 1; i++)
                {
                    (Maps[i] as GameObject).transform.localPosition = (Maps[i + 1] as GameObject).transform.localPosition - new Vector3(990f, 0, 0);
                }
            }
            else
            {
                // Within 1 unit the map snaps to the origin and every map but the newest is
                // destroyed.
                TweenMap = false;
                LastMap.transform.localPosition = Vector3.zero;
                while (Maps.Count > 1)
                {
                    GameObject go = Maps[0] as GameObject;
                    Maps.RemoveAt(0);
                    Destroy(go);
                }
            }
        }
    }

    private void UpdateMissionGroup(MissionGroup missionGroup)
    {
        // Only stores the group; the texts refresh when the mission handler runs.
        ActiveMissionGroup = missionGroup;
    }

    private void UpdateMission(Mission mission)
    {
        ActiveMission = mission;
        LevelHeader.text = ActiveMission.Name;
        MissionDescription.text = ActiveMission.Description;
        // E.g. Id 2 in a group of 10 missions shows "3/10".
        LevelNumberText.text = (ActiveMission.Id + 1) + "/" + ActiveMissionGroup.Missions.Count;
        // Uncompleted missions show the first-play reward, completed ones the replay reward.
        RewardCoinText.text = ActiveMission.Completed == false ? ActiveMission.FirstReward.Coin.ToString() : ActiveMission.ReplayReward.Coin.ToString();
        // The completed label stays hidden in city 0, group 0, the group StartGame sends to the
        // tutorial scene.
        if (ActiveCity.Id == 0 && ActiveMissionGroup.Id == 0)
        {
            CompletedText.gameObject.SetActive(false);
        }
        else
        {
            CompletedText.gameObject.SetActive(ActiveMission.Completed);
        }
        UpdateButtons();
    }

    public void BackClicked()
    {
        SceneManager.LoadScene("WeaponScreen");


    }

    public void StartGame()
    {
        // City 0 picks a scene by group, cities 1 to 4 each have their own scene, and any other Id
        // loads no scene.
        if (ActiveCity.Id == 0)
        {
            if (ActiveMissionGroup.Id == 0)
            {
                SceneManager.LoadScene("tutorial");
            }
            else
            {
                SceneManager.LoadScene("PlayScene");
            }
        }
        else if (ActiveCity.Id == 1)
        {
            SceneManager.LoadScene("PlayScene2");
        }
        else if (ActiveCity.Id == 2)
        {
            SceneManager.LoadScene("PlayScene3");
        }
        else if (ActiveCity.Id == 3)
        {
            SceneManager.LoadScene("PlayScene4");
        }
        else if (ActiveCity.Id == 4)
        {
            SceneManager.LoadScene("PlayScene5");
            
        }
        // LoadScene completes on a later frame, so the interstitial is requested while this scene
        // is still active.
        AdmobManager.Instance.ShowInterstitial();
    }
    void OnDestroy()
    {
        // Unsubscribing keeps LevelsManager from calling handlers of a destroyed screen.
        LevelsMngr.MissionChanged -= UpdateMission;
        LevelsMngr.MissionGroupChanged -= UpdateMissionGroup;
        LevelsMngr.CityChanged -= UpdateCity;
    }
}
