/*
 * Drives the weapon list. WeaponSelected finds a weapon by name and shows Buy with its price if it
 * is not purchased, or Select if it is purchased and is not the one equipped. BuySelectedWeapon
 * and ChangeWeapon act on the weapon from the last WeaponSelected call, so that call must come
 * first. Payment is taken in coins or diamonds according to PriceType, and a shortfall opens
 * StorePopup.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponListController : MonoBehaviour 
{
    public Button 
        BuyBtn,
        SelectBtn;

    public WeaponsScreenController WeaponScrnCtrl;

    WeaponsManager WeaponsMngr;

    Weapon selected;

    CoinManager CoinMngr;
    DiamondManager DiamondMngr;

    public GameObject StorePopup;

	// Use this for initialization
	void Start () 
    {
        WeaponsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<WeaponsManager>();

        CoinMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<CoinManager>();
        DiamondMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<DiamondManager>();
	}
    void Update()
    {

    }
	
    public void WeaponSelected(string name) 
    {
        selected = WeaponsMngr.GetWeaponWithName(name);

        // An unknown name hides both buttons.
        if (selected != null)
        {
            WeaponScrnCtrl.UpdateWeaponObj(name);

            if (selected.Purchased)
            {
                BuyBtn.gameObject.SetActive(false);
                // Select is hidden when this weapon is already equipped.
                SelectBtn.gameObject.SetActive(selected.Name != WeaponsMngr.SelectedWeapon.Name);

            }
            else
            {
                BuyBtn.transform.Find("Text").GetComponent<Text>().text = selected.Price.ToString();
                BuyBtn.gameObject.SetActive(true);
                SelectBtn.gameObject.SetActive(false);
            }
        }
        else 
        {
            BuyBtn.gameObject.SetActive(false);
            SelectBtn.gameObject.SetActive(false);
        }
    }

    public void BuySelectedWeapon() 
    {
        // Only the currency named by PriceType is checked: a weapon priced at 50 diamonds needs 50
        // diamonds, whatever the gold balance.
        if ((selected.PriceType == Enums.CoinType.Gold && CoinMngr.Coin >= selected.Price) || (selected.PriceType == Enums.CoinType.Diamond && DiamondMngr.Diamond >= selected.Price)) 
        {

            if (selected.PriceType == Enums.CoinType.Gold){
                CoinMngr.Coin -= selected.Price;
            }
            else {
                DiamondMngr.Diamond -= selected.Price;
            }

            WeaponsMngr.WeaponPurchased(selected.Name);

            // Only Buy is hidden here; Select appears the next time WeaponSelected runs for this
            // weapon.
            BuyBtn.gameObject.SetActive(false);
        }
        else 
        {
            Instantiate(StorePopup);
        }
    }

    public void ChangeWeapon() 
    {
        WeaponsMngr.SelectWeapon(selected.Name);

        // The chosen weapon is now the equipped one, so Select no longer applies.
        SelectBtn.gameObject.SetActive(false);
    }

}
