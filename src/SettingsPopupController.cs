/*
 * Settings popup that caches three sliders in Awake and loads the music and sound volumes from
 * SoundManager in Start. It writes each slider change back to SoundManager or SettingsManager.
 */
#pragma warning disable 
using UnityEngine;
using UnityEngine.UI;

public class SettingsPopupController : MonoBehaviour
{
    public GameObject PanelCanvas;
    public GameObject MusicVolumeObject;
    public GameObject SoundVolumeObject;
    public GameObject BloodObject;
    private Slider MusicSlider;
    private Slider SoundSlider;
    private Slider BloodSlider;

    public void Awake()
    {
        
        // Cached in Awake so the sliders exist before Start and any change handler uses them.
        MusicSlider = MusicVolumeObject.GetComponent<Slider>();
        SoundSlider = SoundVolumeObject.GetComponent<Slider>();
        BloodSlider = BloodObject.GetComponent<Slider>();
    }

    public void Start()
    {
        MusicSlider.value = SoundManager.Instance.MusicVolume;
        SoundSlider.value = SoundManager.Instance.OtherVolume;
    }

    public void MusicVolumeChanged()
    {
        SoundManager.Instance.MusicVolume = MusicSlider.value;
    }

    public void BloodChanged()
    {
        // Only a value of exactly 1 turns blood on; any other value turns it off.
        SettingsManager.SetBloodStatus(BloodSlider.value == 1f ? true : false);
    }

    public void SoundVolumeChanged()
    {
        SoundManager.Instance.OtherVolume = SoundSlider.value;
    }

    public void DisposePopup()
    {
        Destroy(gameObject);
    }
}
