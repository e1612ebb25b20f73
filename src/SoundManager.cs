/*
 * Applies two saved volume levels to three audio sources: the music level to Theme and the other
 * level to City and Shoot. Each setter stores the new value in PlayerPrefs and applies it at once,
 * so all three AudioSource fields have to be assigned before any setter runs.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioSource Theme;
    public AudioSource City;
    public AudioSource Shoot;

    private float musicVolume;
    public float MusicVolume
    {
        get { return musicVolume; }
        set
        {
            musicVolume = value;
            PlayerPrefs.SetFloat("MusicVolume", value);
            UpdateVolumes();
        }
    }

    private float otherVolume;
    public float OtherVolume
    {
        get { return otherVolume; }
        set
        {
            otherVolume = value;
            PlayerPrefs.SetFloat("OtherVolume", value);
            UpdateVolumes();
        }
    }

    /// <summary>
    /// Instance is set here rather than in Awake, so it stays null until Start runs. Loading
    /// through the setters writes the values back to PlayerPrefs, with 1 as the default.
    /// </summary>
    void Start()
    {
        Instance = this;

        MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1f);
        OtherVolume = PlayerPrefs.GetFloat("OtherVolume", 1f);

        UpdateVolumes();

       
    }

    void UpdateVolumes()
    {
        Theme.volume = MusicVolume;

        City.volume = OtherVolume;
        Shoot.volume = OtherVolume;
    }
}
