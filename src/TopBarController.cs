/*
 * Shows the coin, diamond and energy balances in the top bar and opens the energy and store
 * popups. Start finds the managers on the MainScripts object, fills in the current coin, diamond and
 * energy values and subscribes to the managers' change events, which keep the texts and slider up to
 * date. OnDestroy removes those subscriptions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TopBarController : MonoBehaviour {

    public Text DiamondText;
    public Text CoinText;
    public Slider Energy;
    public GameObject EnergyPopup;
    public GameObject StorePopup;

    ScreenManager ScreenMngr;
    CoinManager CoinMngr;
    EnergyManager EnergyMngr;
    DiamondManager DiamondMngr;

	// Use this for initialization
	void Start () {
        ScreenMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<ScreenManager>();
        CoinMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<CoinManager>();
        EnergyMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<EnergyManager>();
        DiamondMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<DiamondManager>();
        CoinText.text = "" + CoinMngr.Coin;
        DiamondText.text = "" + DiamondMngr.Diamond;
        Energy.value = EnergyMngr.Energy;
        CoinMngr.CoinChanged += CoinChanged;
        DiamondMngr.DiamondChanged += DiamondChanged;
        EnergyMngr.EnergyChanged += EnergyChanged;
	}

    public void OpenEnergyBuyPopup()
    {
        // Energy can't be bought when it is already full, so no popup is created.
        if (EnergyMngr.Energy >= EnergyMngr.MaxEnergy)
        {
            return;
        }
        GameObject.Instantiate(EnergyPopup);
    }

    public void OpenStorePopup()
    {
        GameObject.Instantiate(StorePopup);
    }

    void CoinChanged(int coin)
    {
        CoinText.text = "" + coin;
    }

    void DiamondChanged(int diamond)
    {
        DiamondText.text = "" + diamond;
    }

    void EnergyChanged(int energy)
    {
        Energy.value = energy;
    }

    void OnDestroy()
    {
        // Without this, the managers' events would keep calling handlers on this destroyed
        // component.
        CoinMngr.CoinChanged -= CoinChanged;
        DiamondMngr.DiamondChanged -= DiamondChanged;
        EnergyMngr.EnergyChanged -= EnergyChanged;
    }
}
