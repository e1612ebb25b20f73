/*
 * Sets its Text to the active language's word stored under Id, and rewrites it on every language
 * change until destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageItem : MonoBehaviour {

    public string Id;

    void Start()
    {
        this.UpdateText();
        LanguageManager.Instance.LanguageChanged += UpdateText;
    }

    void UpdateText()
    {
        this.gameObject.GetComponent<Text>().text = LanguageManager.Instance.ActiveLanguage.Words[Id];
    }

    void OnDestroy()
    {
        LanguageManager.Instance.LanguageChanged -= UpdateText;
    }
}
