/*
 * Energy refill popup that finds the energy and diamond managers on the object tagged MainScripts,
 * then either requests a rewarded video or spends diamonds.
 */
using UnityEngine;

public class EnergyBuyPopupController : MonoBehaviour
{
    private EnergyManager EnergyMngr;
    private DiamondManager DiamondMngr;
    public GameObject StorePopup;

	// Use this for initialization
	void Start ()
    {
        EnergyMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<EnergyManager>();
        DiamondMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<DiamondManager>();
	}

    public void WatchVideoClicked()
    {
        AdmobManager.Instance.ShowRewardedVideo();
    }

    public void BuyEnergyClicked()
    {
        // Costs 15 diamonds and fills energy to MaxEnergy. With fewer diamonds the store popup
        // opens instead, and either way this popup closes.
        if (DiamondMngr.Diamond >= 15)
        {
            if (EnergyMngr.Energy >= EnergyMngr.MaxEnergy)
            {
                // When energy is already full, nothing is spent and the popup stays open.
                return;
            }
            DiamondMngr.Diamond -= 15;
            EnergyMngr.Energy = EnergyMngr.MaxEnergy;
        }
        else
        {
            Instantiate(StorePopup);
        }
        DisposePopup();
    }
    
    public void DisposePopup()
    {
        Destroy(gameObject);
    }
    void OnDestroy()
    {
    }
}
