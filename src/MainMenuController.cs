/*
 * Main menu that restores the saved sensitivity into its slider and opens the bottom menu
 * animation. Its buttons spawn popups, open external links, or record a play mode in PlayerPrefs
 * before loading another scene.
 */
#pragma warning disable 
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{

   
    public Animator BottomMenuAC;
    public GameObject SettingsPopup;
    public GameObject StorePopup;
    public GameObject BackBtn;
    private CoinManager CoinMngr;
    public Slider slidersensivity;
   
  
    void Start()
    {
        // GetFloat returns 0 when the key has never been saved.
        float sensitivity = PlayerPrefs.GetFloat("sensivityvalue");

        slidersensivity.value = sensitivity;
        BottomMenuAC.SetBool("IsOpen", true);
       
    }

    public void OpenSettingsPopup()
    {
        // Re-reads the saved value so the slider matches it whenever settings are opened.
        float sensitivity = PlayerPrefs.GetFloat("sensivityvalue");

        slidersensivity.value = sensitivity;
        Instantiate(SettingsPopup);
    }

    public void RemoveCoinTest()
    {
        // Decrements energy, not coins, on the manager found via the MainScripts tag.
        GameObject.FindGameObjectWithTag("MainScripts").GetComponent<EnergyManager>().Energy--;
    }

    public void OpenStorePopup()
    {
        Instantiate(StorePopup);
    }


    public void WeaponScreenBtnClicked()
    {
        BottomMenuAC.SetBool("IsOpen", false);
        // Each scene button closes the bottom menu and stores the mode before loading; both screen
        // buttons write "missions" and the free play button writes "free".
        PlayerPrefs.SetString("mode", "missions");
        SceneManager.LoadScene("WeaponScreen");
    }

    public void MissionScreenBtnClicked()
    {
        BottomMenuAC.SetBool("IsOpen", false);
        PlayerPrefs.SetString("mode", "missions");
        SceneManager.LoadScene("MissionScreen");
    }

    public void freemodeplayClicked()
    {
        BottomMenuAC.SetBool("IsOpen", false);
        PlayerPrefs.SetString("mode", "free");
        SceneManager.LoadScene("PlayScene");

    }

    IEnumerator GoToWeaponScreen(float time)
    {
        yield return new WaitForSeconds(time);
    }

    public void Facebook()
    {
    }

    public void Twitter()
    {
    }

    public void MoreGame()
    {
        Application.OpenURL("https://play.google.com/store/search?q=examplestudio");
    }

    public void rateusbutton()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }

    public void WatchVideoClicked()
    {
        // Stores 100 under rewardadsgold before the video is requested.
        PlayerPrefs.SetInt("rewardadsgold",100);
        AdmobManager.Instance.ShowRewardedVideo();
    }
}
