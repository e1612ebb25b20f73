/*
 * Fills the pre-mission briefing. In free mode, chosen by the PlayerPrefs "mode" string, it shows
 * fixed texts; otherwise it shows the active mission's name, description and goal from
 * LevelsManager. The texts are rewritten on every language change until this object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeforeGameInfoHud : MonoBehaviour {

    public Text SumText;
    public Text DescriptionText;
    public Text MainHeader;
    LevelsManager LevelsMngr ;
    string mode;
	// Use this for initialization
	void Start () {
        mode = PlayerPrefs.GetString("mode");
        LevelsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<LevelsManager>();
        LanguageManager.Instance.LanguageChanged += UpdateText;
        UpdateText();
    }
	
	void UpdateText () {
        if(mode=="free"){
			SumText.text="Destroy and Earn Gold";
			DescriptionText.text="Destroy the Vehicles";
			MainHeader.text="Free Mode";
		}
		else{
			// Prefixing with "" turns a null mission field into empty text.
			SumText.text = "" + LevelsMngr.ActiveMission.Goal;
        	DescriptionText.text = "" + LevelsMngr.ActiveMission.Description;
        	MainHeader.text = "" + LevelsMngr.ActiveMission.Name;
		}
        
    }

    void OnDestroy()
    {
        LanguageManager.Instance.LanguageChanged -= UpdateText;
    }
}
