using static Enums;
using SimpleJSON;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class WeaponsManager : MonoBehaviour
{
    public static WeaponsManager Instance;

    private string SavedUserUpgrades;

    private string SelectedWeaponName;

    /// <summary>
    /// Weapon that is currently selected in play screen. Player will use this weapon
    /// </summary>
    public Weapon SelectedWeapon;

    /// <summary>
    /// All the weapons in the game
    /// </summary>
    public List<Weapon> AllWeapons = new List<Weapon>();

    private void Awake()
    {
        Instance = this;

        SavedUserUpgrades = PlayerPrefs.GetString("UserUpgrades", CreateWeaponDataJson());

        SelectedWeaponName = PlayerPrefs.GetString("SelectedWeaponName", "Dragunov SVD");

        ParseAllWeapons();
    
        SelectWeapon(SelectedWeaponName);
    }

    /// <summary>
    /// When user upgrades a part of the weapon, update it in PlayerPrefs
    /// </summary>
    /// <param name="upgrade"></param>
    public void UpgradePurchased(WeaponUpgrade upgrade)
    {
        SelectedWeapon.UpgradeLevels[upgrade.Type] = upgrade.Level;

        PlayerPrefs.SetString("UserUpgrades", CreateWeaponDataJson());
    }

    /// <summary>
    /// Mark weapon with name purchased. We are not checking STORE purchases, Any weapon with name pressent in the store, can be marked true
    /// </summary>
    /// <param name="name"></param>
    public void WeaponPurchased(string name)
    {
        Weapon weap = GetWeaponWithName(name);
        if (weap == null)
            return;

        weap.Purchased = true;

        PlayerPrefs.SetString("PurchasedWeaponName" + name, "true");

        PlayerPrefs.SetString("UserUpgrades", CreateWeaponDataJson());

        SelectedWeapon = weap;
        print(SelectedWeapon);
        print(name);
        PlayerPrefs.SetString("SelectedWeaponName", name);
    }

    /// <summary>
    /// Select the weapon that we want to play
    /// </summary>
    /// <param name="name"></param>
    public void SelectWeapon(string name)
    {
        Weapon weap = GetWeaponWithName(name);
        if (weap == null)
            return;

        SelectedWeapon = weap;

        PlayerPrefs.SetString("SelectedWeaponName", name);
    }

    /// <summary>
    /// Parse the JSON from the resources that we have. Then fill in with Upgradelevels that we saved in pref before
    /// </summary>
    private void ParseAllWeapons()
    {
        /// Parse the json that stores the current users weapon upgrade levels

        JSONNode savedWeapons = JSONNode.Parse(SavedUserUpgrades);

        JSONArray arr = savedWeapons["Weapons"].AsArray;

        Dictionary<string, UpgradeLevelParseHelper> savedUpgrades = new Dictionary<string, UpgradeLevelParseHelper>();
        for (int i = 0; i < arr.Count; i++)
        {
            savedUpgrades.Add(arr[i]["Name"], JsonUtility.FromJson<UpgradeLevelParseHelper>(arr[i].ToString()));
        }

        /// Parse all weapons from JSON

        var jsonText = Resources.Load<TextAsset>("weapons");
        JSONNode originalWeapons = JSONNode.Parse(jsonText.text);

        JSONArray weapons = originalWeapons["Weapons"].AsArray;

        for (int i = 0; i < weapons.Count; i++)
        {
            Weapon weapon = JsonUtility.FromJson<Weapon>(weapons[i].ToString());

            // Adding all the upgrades with their level that the weapon can have
            weapon.WeaponUpgrades = new Dictionary<Upgrade, Dictionary<int, WeaponUpgrade>>();
            JSONArray upgrades = weapons[i]["Upgrades"].AsArray;
            for (int j = 0; j < upgrades.Count; j++)
            {
                WeaponUpgrade up = JsonUtility.FromJson<WeaponUpgrade>(upgrades[j].ToString());

                if (!weapon.WeaponUpgrades.ContainsKey(up.Type))
                {
                    Dictionary<int, WeaponUpgrade> levelDic = new Dictionary<int, WeaponUpgrade>();
                    weapon.WeaponUpgrades.Add(up.Type, levelDic);
                }

                weapon.WeaponUpgrades[up.Type].Add(up.Level, up);
            }

            // Adding upgrade level of current weapon
            if (savedUpgrades.ContainsKey(weapon.Name))
            {
                weapon.UpgradeLevels = new Dictionary<Upgrade, int>();

                weapon.UpgradeLevels.Add(Upgrade.Ammo, savedUpgrades[weapon.Name].Ammo);
                weapon.UpgradeLevels.Add(Upgrade.Body, savedUpgrades[weapon.Name].Body);
                weapon.UpgradeLevels.Add(Upgrade.Clip, savedUpgrades[weapon.Name].Clip);
                weapon.UpgradeLevels.Add(Upgrade.Grip, savedUpgrades[weapon.Name].Grip);
                weapon.UpgradeLevels.Add(Upgrade.Muzzle, savedUpgrades[weapon.Name].Muzzle);
                weapon.UpgradeLevels.Add(Upgrade.Scope, savedUpgrades[weapon.Name].Scope);

                weapon.Purchased = savedUpgrades[weapon.Name].Purchased;
            }

            AllWeapons.Add(weapon);
        }

        PlayerPrefs.SetString("UserUpgrades", CreateWeaponDataJson());
    }

    /// <summary>
    /// Convert the current weapons list into a json that we could save in player pref
    /// </summary>
    /// <returns></returns>
    public string CreateWeaponDataJson()
    {
        JSONClass savedDataJson = new JSONClass();

        JSONArray weaponsArray = new JSONArray();
        savedDataJson.Add("Weapons", weaponsArray);

        // Create json of the upgrade level enum
        for (int i = 0; i < AllWeapons.Count; i++)
        {
            JSONClass weaponJson = new JSONClass();

            weaponJson.Add("Name", new JSONData(AllWeapons[i].Name));

            if (AllWeapons[i].UpgradeLevels == null)
            {
                AllWeapons[i].UpgradeLevels = new Dictionary<Upgrade, int>();

                AllWeapons[i].UpgradeLevels.Add(Upgrade.Ammo, 0);
                AllWeapons[i].UpgradeLevels.Add(Upgrade.Body, 0);
                AllWeapons[i].UpgradeLevels.Add(Upgrade.Clip, 0);
                AllWeapons[i].UpgradeLevels.Add(Upgrade.Grip, 0);
                AllWeapons[i].UpgradeLevels.Add(Upgrade.Muzzle, 0);
                AllWeapons[i].UpgradeLevels.Add(Upgrade.Scope, 0);
            }

            weaponJson.Add(Upgrade.Ammo.ToString(), new JSONData(AllWeapons[i].UpgradeLevels[Upgrade.Ammo]));
            weaponJson.Add(Upgrade.Body.ToString(), new JSONData(AllWeapons[i].UpgradeLevels[Upgrade.Body]));
            weaponJson.Add(Upgrade.Clip.ToString(), new JSONData(AllWeapons[i].UpgradeLevels[Upgrade.Clip]));
            weaponJson.Add(Upgrade.Grip.ToString(), new JSONData(AllWeapons[i].UpgradeLevels[Upgrade.Grip]));
            weaponJson.Add(Upgrade.Muzzle.ToString(), new JSONData(AllWeapons[i].UpgradeLevels[Upgrade.Muzzle]));
            weaponJson.Add(Upgrade.Scope.ToString(), new JSONData(AllWeapons[i].UpgradeLevels[Upgrade.Scope]));

            weaponJson.Add("Purchased", new JSONData(AllWeapons[i].Purchased));

            weaponsArray.Add(weaponJson);
        }

        Debug.Log(savedDataJson.ToString());
        return savedDataJson.ToString();
    }

    /// <summary>
    /// Returns the specific weapon with given name
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public Weapon GetWeaponWithName(string name)
    {
        for (int i = 0; i < AllWeapons.Count; i++)
        {
            if (AllWeapons[i].Name == name)
                return AllWeapons[i];
        }

        return null;
    }

    /// <summary>
    /// Used to create a json from weapon,
    /// </summary>
    private void CreateWeaponJson()
    {
        Weapon weap = new Weapon();
        weap.Name = "SVD";
        weap.Price = 1000;
        weap.PriceType = CoinType.Diamond;
        weap.BaseClipSize = 5;
        weap.BaseDamage = 100;
        weap.BaseMaxZoom = 4;
        weap.BaseRange = 1000;
        weap.BaseReloadTime = 3.5f;
        weap.BaseStability = 30;

        string weapJson = JsonUtility.ToJson(weap);
        Debug.Log(weapJson);

        Weapon readWeap = JsonUtility.FromJson<Weapon>(weapJson);
        Debug.Log(readWeap.BaseClipSize);
    }

    /// <summary>
    /// Used to create a json file from weapon upgrade object
    /// </summary>
    private void GetWeaponUpgradeJson()
    {
        WeaponUpgrade weapUp = new WeaponUpgrade();
        weapUp.ClipSize = 1;
        weapUp.Damage = 10;
        weapUp.MaxZoom = 2;
        weapUp.Range = 100;
        weapUp.ReloadTime = 0.3f;
        weapUp.Stability = 10;
        weapUp.Type = Upgrade.Ammo;
        weapUp.Level = 1;

        string weapUpJson = JsonUtility.ToJson(weapUp);
        Debug.Log(weapUpJson);

        WeaponUpgrade readWeap = JsonUtility.FromJson<WeaponUpgrade>(weapUpJson);
        Debug.Log(readWeap.ClipSize);
    }
}
