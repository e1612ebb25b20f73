/*
 * Lets the player buy the next level of one upgrade slot on the selected weapon. Each
 * Enums.Upgrade slot holds its upgrades keyed by level, and the next one is the current level plus
 * one. ShowUpgradeInfo must run before BuyUpgrade, because it sets the SelectedUpgrade that
 * BuyUpgrade charges for and applies. After a purchase, CheckAvailableUpdates disables the buttons
 * of slots that have no next level.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeMenuControler : MonoBehaviour 
{
    public Button 
        MuzzleBtn,
        AmmoBtn,
        GripBtn,
        ScopeBtn,
        BodyBtn,
        ClipBtn;

    public Button
        BuyBtn;

    public WeaponStatHudController StatController;

    public WeaponsScreenController WeaponScreenController;

    public GameObject StorePopup;

    public WeaponsManager WeaponMngr;

    public WeaponUpgrade SelectedUpgrade;

    CoinManager CoinMngr;

    void Start()
    {
        WeaponMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<WeaponsManager>();
        CoinMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<CoinManager>();

        CheckAvailableUpdates();
    }

    void Update()
    {

    }

    public void ShowUpgradeInfo(int type) 
    {
        // The button passes the slot as an int that is cast to Enums.Upgrade, and a slot at level
        // 2 fetches key 3. CheckAvailableUpdates disables any slot whose next key is absent.
        SelectedUpgrade = WeaponMngr.SelectedWeapon.WeaponUpgrades[(Enums.Upgrade)type][WeaponMngr.SelectedWeapon.UpgradeLevels[(Enums.Upgrade)type] + 1];

        StatController.ShowUpgradeInfo(SelectedUpgrade);

        BuyBtn.transform.Find("Text").GetComponent<Text>().text = SelectedUpgrade.Price.ToString();
        BuyBtn.gameObject.SetActive(true);

        WeaponScreenController.SetCameraTarget((Enums.Upgrade)type);
    }

    public void BuyUpgrade() 
    {
        // Only coins are checked and deducted; a shortfall opens the store popup instead.
        if (CoinMngr.Coin >= SelectedUpgrade.Price)
        {
            CoinMngr.Coin -= SelectedUpgrade.Price;

            WeaponMngr.UpgradePurchased(SelectedUpgrade);

            StatController.ResetWeaponData();

            // Recomputes which slots still have a next level, since the purchase may have used up
            // the last one.
            CheckAvailableUpdates();

            BuyBtn.gameObject.SetActive(false);
        }
        else 
        {
            Instantiate(StorePopup);
        }
    }

    public void CheckAvailableUpdates() 
    {
        // Each button is interactable only if its slot contains a key for the next level.
        MuzzleBtn.interactable = WeaponMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Muzzle].ContainsKey(WeaponMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Muzzle] + 1);
        AmmoBtn.interactable = WeaponMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Ammo].ContainsKey(WeaponMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Ammo] + 1);
        GripBtn.interactable = WeaponMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Grip].ContainsKey(WeaponMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Grip] + 1);
        ScopeBtn.interactable = WeaponMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Scope].ContainsKey(WeaponMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Scope] + 1);
        BodyBtn.interactable = WeaponMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Body].ContainsKey(WeaponMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Body] + 1);
        ClipBtn.interactable = WeaponMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Clip].ContainsKey(WeaponMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Clip] + 1);
    
    }

}
