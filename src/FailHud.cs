/*
 * Shows the active mission's fail message on the fail screen and refreshes it when the language
 * changes, reading the mission from LevelsManager on the MainScripts object.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailHud : MonoBehaviour {

    public Text FailMessage;
    public Text FailReasonText;
    LevelsManager LevelsMngr;

    void Awake()
    {
        LevelsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<LevelsManager>();
		LanguageManager.Instance.LanguageChanged += UpdateText;
        UpdateText();
    }

    void UpdateText()
    {
        FailMessage.text = "" + LevelsMngr.ActiveMission.FailMessage;
    }

    void OnDestroy()
    {
        LanguageManager.Instance.LanguageChanged -= UpdateText;
    }
}
