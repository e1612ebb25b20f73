/*
 * Holds the city, mission group and mission tree parsed from a JSON level resource, tracks which
 * city, group and mission are active, and raises an event each time one of the three is assigned.
 * Progress lives in two PlayerPrefs keys: LevelSaveData keeps each mission's Completed flag by
 * position and is reapplied on every parse, while basladimi keeps the highest city reached and is
 * used by Start and baslat to rebuild group flags. kontrol moves play to the next city once the
 * last mission of the active group is reached, and SaveGame writes progress back, including on
 * destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class LevelsManager : MonoBehaviour
{
    public delegate void CityDelegate(City city);

    public delegate void MissionGroupDelegate(MissionGroup missionGroup);

    public delegate void MissionDelegate(Mission missionp);

    public static LevelsManager Instance;

    public List<City> Cities;
    private City _activeCity;

    /// <summary>
    /// Each of the three active setters fires its event on every assignment, even when the same
    /// object is assigned again.
    /// </summary>
    public City ActiveCity
    {
        get { return _activeCity; }
        set
        {
            _activeCity = value;
            OnCityChanged();
        }
    }

    private MissionGroup _missionGroup;

    public MissionGroup ActiveMissionGroup
    {
        get { return _missionGroup; }
        set
        {
            _missionGroup = value;
            OnMissionGroupChanged();
        }
    }

    private Mission _mission;

    public Mission ActiveMission
    {
        get { return _mission; }
        set
        {
            _mission = value;
            OnMissionChanged();
        }
    }

    public event CityDelegate CityChanged;
    public event MissionGroupDelegate MissionGroupChanged;
    public event MissionDelegate MissionChanged;

    /// <summary>
    /// Cached LevelSaveData string; ParseAllLevels reads it to restore progress, so it has to be
    /// loaded before the first parse and refreshed by SaveGame.
    /// </summary>
    string SavedLevelDataJson;

    /// <summary>
    /// This first selection sees only the mission flags restored from the save; the group flags
    /// that Start sets come later.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        //Get the saved level data
        SavedLevelDataJson = PlayerPrefs.GetString("LevelSaveData", string.Empty);

        //Parse all level detailed datas
        ParseAllLevels("levels-en");
        
        //First Update
        UpdateSelectedMission();
    }
    /// <summary>
    /// Rebuilds the same group flags as Start, from the same stored basladimi value.
    /// </summary>
    public void baslat(){
        Cities[0].MissionGroups[1].basladimi=true;
        Cities[0].MissionGroups[0].Completed=true;
        Cities[0].MissionGroups[0].Missions[0].Completed=true;
        Cities[0].MissionGroups[0].basladimi=true;

        int city=0;

        if (!PlayerPrefs.HasKey("basladimi"))
        {
        }
        else
        {
            city = PlayerPrefs.GetInt("basladimi");
            if (city==1){
                Cities[city-1].MissionGroups[1].Completed=true;
                Cities[city].MissionGroups[0].basladimi=true;
            }
            else{
                for(int i=1;i<=city;i++){
                    if(i==1){
                        Cities[i-1].MissionGroups[1].Completed=true;
                        Cities[i].MissionGroups[0].basladimi=true;
                    }
                    else{
                        Cities[i-1].MissionGroups[0].Completed=true;
                        Cities[i].MissionGroups[0].basladimi=true;
                    }
                }
            }
        }



    }
    /// <summary>
    /// Marks the first two groups of city 0 as started, and group 0 of city 0 and its first mission
    /// as completed, then replays the stored basladimi city count. For each i from 1 to that count,
    /// it marks the finishing group of city i-1 completed (group 1 for city 0, group 0 elsewhere)
    /// and group 0 of city i started. Example: a stored 2 completes city 0 group 1 and city 1 group
    /// 0, and starts group 0 of cities 1 and 2. A stored 0 runs no loop.
    /// </summary>
    public void Start()
    {
        Cities[0].MissionGroups[1].basladimi=true;
        Cities[0].MissionGroups[0].Completed=true;
        Cities[0].MissionGroups[0].Missions[0].Completed=true;
        Cities[0].MissionGroups[0].basladimi=true;

        int city=0;

        if (!PlayerPrefs.HasKey("basladimi"))
        {
        }
        else
        {
            city = PlayerPrefs.GetInt("basladimi");
            if (city==1){
                Cities[city-1].MissionGroups[1].Completed=true;
                Cities[city].MissionGroups[0].basladimi=true;
            }
            else{
                for(int i=1;i<=city;i++){
                    if(i==1){
                        Cities[i-1].MissionGroups[1].Completed=true;
                        Cities[i].MissionGroups[0].basladimi=true;
                    }
                    else{
                        Cities[i-1].MissionGroups[0].Completed=true;
                        Cities[i].MissionGroups[0].basladimi=true;
                    }
                }
            }
        }



    }
    /// <summary>
    /// Picks the first incomplete city, then the first group in it whose last mission is
    /// incomplete, then that group's first incomplete mission; events fire in city, group, mission
    /// order.
    /// </summary>
    public void UpdateSelectedMission()
    {
        ActiveCity = GetFirstIncompleteCity();

        ActiveMissionGroup = GetFirstIncompleteMissionGroup(ActiveCity);

        ActiveMission = GetFirstIncompleteMission(ActiveMissionGroup);
    }
    /// <summary>
    /// Mission Ids serve as positions in the group's list. Example: with 3 missions and Id 1, it
    /// moves to index 2; at Id 2 the check 3 &gt; 3 fails and nothing changes.
    /// </summary>
    public void NextMission()
    {
        if (ActiveMissionGroup.Missions.Count > ActiveMission.Id + 1)
        {
            ActiveMission = ActiveMissionGroup.Missions[ActiveMission.Id + 1];
        }
   
    }

    /// <summary>
    /// City Ids serve as indexes into Cities; on the last city nothing changes and no event fires.
    /// The new city's group and mission are chosen the same way as in UpdateSelectedMission.
    /// </summary>
    public void NextCity()
    {
        if (Cities.Count > ActiveCity.Id + 1)
        {
            ActiveCity = Cities[ActiveCity.Id + 1];
            ActiveMissionGroup = GetFirstIncompleteMissionGroup(ActiveCity);
            ActiveMission = GetFirstIncompleteMission(ActiveMissionGroup);
        }
    }

    /// <summary>
    /// Selecting the current group again does nothing, so listeners are not notified; an id that is
    /// not in the active city is ignored as well.
    /// </summary>
    public void ChangeMissionGroup(int id)
    {
        if (ActiveMissionGroup != null && ActiveMissionGroup.Id == id)
        {
            return;
        }

        var missionGroup = GetMissionGroupWithId(id);

        if (missionGroup != null)
        {
            ActiveMissionGroup = missionGroup;
            ActiveMission = GetFirstIncompleteMission(ActiveMissionGroup);
        }
    }

    /// <summary>
    /// Stops at Id 0 and, like NextMission, uses the Id as a list index.
    /// </summary>
    public void PreviousMission()
    {
        if (ActiveMission.Id > 0)
        {
            ActiveMission = ActiveMissionGroup.Missions[ActiveMission.Id - 1];
        }
    }

    public void PreviousCity()
    {
        if (ActiveCity.Id > 0)
        {
            ActiveCity = Cities[ActiveCity.Id - 1];
            ActiveMissionGroup = GetFirstIncompleteMissionGroup(ActiveCity);
            ActiveMission = GetFirstIncompleteMission(ActiveMissionGroup);
        }
    }

    private void OnCityChanged()
    {
        if (CityChanged != null)
        {
            CityChanged(ActiveCity);
        }
    }

    private void OnMissionGroupChanged()
    {
        if (MissionGroupChanged != null)
        {
            MissionGroupChanged(ActiveMissionGroup);
        }
    }

    private void OnMissionChanged()
    {
        if (MissionChanged != null)
        {
            MissionChanged(ActiveMission);
        }
    }

    /// <summary>
    /// A city counts as incomplete when any of its groups has Completed false; when none do, the
    /// last city is returned, and an empty list gives null.
    /// </summary>
    private City GetFirstIncompleteCity()
    {
        if (Cities.Count <= 0)
        {
            return null;
        }

        for (int i = 0; i < Cities.Count; i++)
        {
            for (int j = 0; j < Cities[i].MissionGroups.Count; j++)
            {
                if (!Cities[i].MissionGroups[j].Completed)
                {
                    return Cities[i];
                }
            }
        }
        return Cities[Cities.Count - 1];
    }

    /// <summary>
    /// Falls back to the last mission when all are completed, so a finished group still has an
    /// active mission.
    /// </summary>
    private Mission GetFirstIncompleteMission(MissionGroup missionGroup)
    {
        if (missionGroup.Missions.Count <= 0)
        {
            return null;
        }
  
        for (int i = 0; i < missionGroup.Missions.Count; i++)
        {
            if (!missionGroup.Missions[i].Completed)
            {
                return missionGroup.Missions[i];
            }
        }
        
        return missionGroup.Missions[missionGroup.Missions.Count - 1];
    }
    /// <summary>
    /// Unlike the city check, a group counts as incomplete when its last mission is not Completed;
    /// the group's own Completed flag is not read here.
    /// </summary>
    private MissionGroup GetFirstIncompleteMissionGroup(City city)
    {
        if (city.MissionGroups.Count <= 0)
        {
            return null;
        }

        for (int i = 0; i < city.MissionGroups.Count; i++)
        {
            if (!city.MissionGroups[i].Missions[city.MissionGroups[i].Missions.Count-1].Completed)
            {
                return city.MissionGroups[i];
            }
        }

        return city.MissionGroups[city.MissionGroups.Count - 1];
    }

    /// <summary>
    /// Searches only the active city's groups, so ActiveCity has to be set before this is called.
    /// </summary>
    private MissionGroup GetMissionGroupWithId(int id)
    {
        if (ActiveCity.MissionGroups.Count <= 0)
        {
            return null;
        }

        for (int i = 0; i < ActiveCity.MissionGroups.Count; i++)
        {
            if (ActiveCity.MissionGroups[i].Id == id)
            {
                return ActiveCity.MissionGroups[i];
            }
        }

        return null;
    }


    /// <summary>
    /// Exact, case-sensitive match on Name; null when no city matches.
    /// </summary>
    public City GetCityWithName(string name)
    {
        for (int i = 0; i < Cities.Count; i++)
        {
            if (Cities[i].Name == name)
            {
                return Cities[i];
            }
        }

        return null;
    }

    public City GetCityWithId(int id)
    {
        for (int i = 0; i < Cities.Count; i++)
        {
            if (Cities[i].Id == id)
            {
                return Cities[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Rebuilds Cities from scratch, so earlier City, group and mission references, and the flags
    /// set on them in memory, stay on the old objects. JsonUtility fills each level's plain fields
    /// from its JSON text, and the nested lists are then rebuilt by walking the SimpleJSON arrays.
    /// </summary>
    public void ParseAllLevels(string source)
    {
        Cities = new List<City>();
      
        var data = Resources.Load<TextAsset>(source);
        JSONNode jsonNode = JSON.Parse(data.text);

        //Cities Parse
        JSONArray cityArray = jsonNode["Cities"].AsArray;
        
        for (int i = 0; i < cityArray.Count; i++)
        {
            //Init City
            //Parse City
            City crnCity = JsonUtility.FromJson<City>(cityArray[i].ToString());
            crnCity.MissionGroups = new List<MissionGroup>();
          
            //MissionGroups_Parse
            JSONArray groupArray = cityArray[i]["MissionGroups"].AsArray;
            for (int j = 0; j < groupArray.Count; j++)
            {
                //Init Group
                //Parse Group
                MissionGroup crnGroup = JsonUtility.FromJson<MissionGroup>(groupArray[j].ToString());
                crnCity.MissionGroups.Add(crnGroup);
                crnGroup.Missions = new List<Mission>();   

                //Missions_Parse
                JSONArray missionArray = groupArray[j]["Missions"].AsArray;
                for (int k = 0; k < missionArray.Count; k++)
                {
                    //Init Mission
                    //Parse Mission
                    Mission crnMission = JsonUtility.FromJson<Mission>(missionArray[k].ToString());
                    crnGroup.Missions.Add(crnMission);

                    //Parse Rewards
                    crnMission.FirstReward = JsonUtility.FromJson<RewardVO>(missionArray[k]["Rewards"]["First"].ToString());
                    crnMission.ReplayReward = JsonUtility.FromJson<RewardVO>(missionArray[k]["Rewards"]["Replay"].ToString());
                }
            }

            //Add City To List
            Cities.Add(crnCity);
        }

        // With no saved data, the Completed values from the level file stay as parsed.
        if (SavedLevelDataJson == string.Empty)
        {
            return;
        }

        //Apply saved progress
        JSONNode savedNode = JSON.Parse(SavedLevelDataJson);
        // Saved flags are matched to missions by index i, j, k alone, so the saved layout has to
        // follow the order of the level file; only mission Completed flags are restored.
        JSONArray savedCityArray = savedNode["Cities"].AsArray;
        for (int i = 0; i < savedCityArray.Count; i++)
        {
            JSONArray savedGroupArray = savedCityArray[i]["MissionGroups"].AsArray;
            for (int j = 0; j < savedGroupArray.Count; j++)
            {
                JSONArray savedMissionArray = savedGroupArray[j]["Missions"].AsArray;
                for (int k = 0; k < savedMissionArray.Count; k++)
                {
                    Cities[i].MissionGroups[j].Missions[k].Completed = savedMissionArray[k].AsBool;
                }
            }
        }
    }

    /// <summary>
    /// Acts only when the active mission is the last one in its group, that is, when Id + 1 equals
    /// the count. It marks the finishing group of the city (group 1 in city 0, group 0 elsewhere),
    /// moves to the next city and marks that city's group 0 as started.
    /// </summary>
    public void kontrol()
    {
        if (ActiveMission.Id + 1 == ActiveMissionGroup.Missions.Count)
        {
            if (this.ActiveCity.Id == 0)
            {
                this.ActiveCity.MissionGroups[1].Completed = true;
            }
            else {
                this.ActiveCity.MissionGroups[0].Completed = true;
            }
            NextCity();

            this.ActiveCity.MissionGroups[0].basladimi = true;
            int city = 0;
            // Taking the maximum keeps the stored city from going backwards. Example: finishing
            // city 1 moves play to city 2, so a stored 1 becomes 2 while a stored 3 stays 3. On
            // the last city NextCity does not move, so the current Id is used.
            city = System.Math.Max(this.ActiveCity.Id, PlayerPrefs.GetInt("basladimi"));

            PlayerPrefs.SetInt("basladimi", city);
            print(PlayerPrefs.GetInt("basladimi"));
            SaveGame();
        }
    }

    /// <summary>
    /// After ParseAllLevels the active properties still point at the old objects, so this fetches
    /// them again by Id from the new lists. The city has to be set before the group, because
    /// GetMissionGroupWithId searches ActiveCity, and the mission is taken with its Id as an index.
    /// </summary>
    public void UpdateActiveDatas()
    {
        if (ActiveCity == null)
        {
            return;
        }

        ActiveCity = GetCityWithId(ActiveCity.Id);
        ActiveMissionGroup = GetMissionGroupWithId(ActiveMissionGroup.Id);
        ActiveMission = ActiveMissionGroup.Missions[ActiveMission.Id];
    }

    /// <summary>
    /// Writes only mission Completed flags, as
    /// {"Cities":[{"MissionGroups":[{"Missions":[true,false]}]}]}, nested in the same order that
    /// ParseAllLevels reads them back. Group Completed and basladimi flags are not written.
    /// </summary>
    public void SaveGame()
    {
        JSONClass saveObj = new JSONClass();

        //Cities    - mission - groups
        JSONArray cityArr = new JSONArray();
        saveObj.Add("Cities", cityArr);

        for (int i = 0; i < Cities.Count; i++)
        {
            JSONClass cityObj = new JSONClass();
            cityArr.Add(cityObj);

            JSONArray groupArr = new JSONArray();
            cityObj.Add("MissionGroups", groupArr);

            for (int j = 0; j < Cities[i].MissionGroups.Count; j++)
            {
                JSONClass groupObj = new JSONClass();
                groupArr.Add(groupObj);

                JSONArray missionArr = new JSONArray();
                groupObj.Add("Missions", missionArr);

                for (int k = 0; k < Cities[i].MissionGroups[j].Missions.Count; k++)
                {
                    missionArr.Add(new JSONData(Cities[i].MissionGroups[j].Missions[k].Completed));
                }
            }
        }

        // Updating the cached string lets the next ParseAllLevels, for example after a language
        // change, restore this progress.
        SavedLevelDataJson = saveObj.ToString();
        PlayerPrefs.SetString("LevelSaveData", SavedLevelDataJson);
    }

    /// <summary>
    /// Saves progress whenever this component is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        SaveGame();
    }
}
