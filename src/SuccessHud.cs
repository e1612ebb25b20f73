/*
 * Fills the mission success screen with the translated success message and the active mission's
 * coin reward. Awake gets LevelsManager from the MainScripts object and picks the reward once.
 * UpdateText runs again on each language change while this object lives.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SuccessHud : MonoBehaviour {
	public Text SuccessMessage;
    public Text RewardText;
    public Text HeadShotRewardText;
    public Text TotalRewardText;
    LevelsManager LevelsMngr;
    public CreateBullet CrteBullet;

    private int reward;
    Scene scene;

    void Awake()
    {
        Debug.Log("awaked");
        LevelsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<LevelsManager>();
        LanguageManager.Instance.LanguageChanged += UpdateText;
        UpdateText();

        // A mission with Completed false pays FirstReward.Coin and one with Completed true pays
        // ReplayReward.Coin; with rewards of 200 and 50, a first win shows 200.
        reward = LevelsMngr.ActiveMission.Completed ? LevelsMngr.ActiveMission.ReplayReward.Coin : LevelsMngr.ActiveMission.FirstReward.Coin;
        RewardText.text = reward.ToString();
        HeadShotRewardText.text = "0";
        TotalRewardText.text = "" + reward;
        print(reward);
    }

    void UpdateText()
    {
		SuccessMessage.text = "" + LevelsMngr.ActiveMission.SuccessMessage;
    }

    public void updatefree(int deger)
    {
        //for free mode
        TotalRewardText.text = deger.ToString();
    }
	
	/// <summary>
	/// Puts the mission reward back in the total after updatefree showed a different value.
	/// </summary>
	public void guncelle(){
        
        TotalRewardText.text = "" + reward;
	}

    public int GetTotalReward()
    {
        return reward;
    }

    void OnDestroy()
    {
        LanguageManager.Instance.LanguageChanged -= UpdateText;
    }
}
