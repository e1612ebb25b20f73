/*
 * Loads the language list from the languages resource, picks the active language from the saved id
 * or id 0, and tells listeners when it changes. Each language change also makes LevelsManager
 * reparse the level file named by that language and point its active city, group and mission at
 * the new objects. The chosen id is kept in PlayerPrefs under Language.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    public static LanguageManager Instance;
    public Language ActiveLanguage;
    public List<Language> Languages = new List<Language>();

    public delegate void LangDelegate();
    
    public event LangDelegate LanguageChanged;

    /// <summary>
    /// Parsing has to come first, because SetLanguage only searches Languages; with no saved value,
    /// id 0 is tried.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        //Get all languages
        ParseAllLanguages();

        //Set language to saved or default
        SetLanguage(PlayerPrefs.GetInt("Language", 0));
    }

    /// <summary>
    /// Runs UpdateLevelData again because LevelsManager.Instance may still be null during this
    /// Awake; by Start every Awake has run.
    /// </summary>
    private void Start()
    {
        UpdateLevelData();
    }

    private void UpdateLevelData()
    {
        if (LevelsManager.Instance == null)
        {
            return;
        }

        LevelsManager.Instance.ParseAllLevels(ActiveLanguage.LevelJsonName);
        LevelsManager.Instance.UpdateActiveDatas();
    }

    /// <summary>
    /// Returns false when no entry has the id, leaving ActiveLanguage unchanged and sending no
    /// notification.
    /// </summary>
    private bool SetLanguage(int id)
    {
        for (int i = 0; i < Languages.Count; i++)
        {
            if (Languages[i].Id == id)
            {
                ActiveLanguage = Languages[i];

                UpdateLevelData();
                UpdateUI();
                return true;
            }
        }

        return false;
    }

    private void UpdateUI()
    {
        if (LanguageChanged != null)
        {
            LanguageChanged();
        }
    }

    public void ChangeLanguage(int id)
    {
        var isSuccess = SetLanguage(id);

        if (isSuccess)
        {
            PlayerPrefs.SetInt("Language", id);
        }
    }

    /// <summary>
    /// Returns the list position of the active language, not its Id, and 0 when it is not in the
    /// list.
    /// </summary>
    public int GetIndexOfLanguage()
    {
        for (int i = 0; i < Languages.Count; i++)
        {
            if (Languages[i].Id == ActiveLanguage.Id)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// Expects a root object whose Languages array holds objects with LevelJsonName, Name, Id and a
    /// Words object of string pairs; a repeated key inside Words makes Dictionary.Add throw.
    /// </summary>
    private void ParseAllLanguages()
    {
        var json = Resources.Load<TextAsset>("languages");
        JSONNode jsonNode = JSON.Parse(json.text);

        JSONArray languageArray = jsonNode["Languages"].AsArray;
        for (int i = 0; i < languageArray.Count; i++)
        {
            Language lang = new Language();
            lang.LevelJsonName = languageArray[i]["LevelJsonName"].Value;
            lang.Name = languageArray[i]["Name"].Value;
            lang.Id = languageArray[i]["Id"].AsInt;

            JSONClass words = languageArray[i]["Words"].AsObject;
            lang.Words = new Dictionary<string, string>();
            foreach (var item in words)
            {
                lang.Words.Add(item.Key, item.Value.Value);
            }

            Languages.Add(lang);
        }
    }
}
