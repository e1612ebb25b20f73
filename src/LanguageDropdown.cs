/*
 * Fills a UI Dropdown with the names of LanguageManager's languages and switches the active
 * language when the player picks one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LanguageDropdown : MonoBehaviour {

    Dropdown dropdown;

    public delegate void ValueChanged();
    public event ValueChanged LanguageChanged;

	// Use this for initialization
	void Start () {
        dropdown = this.gameObject.GetComponent<Dropdown>();
        List<Dropdown.OptionData> ddValues = new List<Dropdown.OptionData>();

        for (int i = 0, length = LanguageManager.Instance.Languages.Count; i < length; i++)
        {
            ddValues.Add(new Dropdown.OptionData(LanguageManager.Instance.Languages[i].Name));
        }

        dropdown.AddOptions(ddValues);
        // The current language is selected before the listener is added, so this first selection
        // doesn't call ChangeLanguage.
        dropdown.value = LanguageManager.Instance.GetIndexOfLanguage();
        dropdown.onValueChanged.AddListener(delegate { myDropdownValueChangedHandler(dropdown); });
	}

    private void myDropdownValueChangedHandler(Dropdown target)
    {
        // Options were added in the order of Languages, so the dropdown index is also the list
        // index.
        LanguageManager.Instance.ChangeLanguage(LanguageManager.Instance.Languages[target.value].Id); 
    }
}
