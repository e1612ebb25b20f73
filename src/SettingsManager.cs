/*
 * Keeps the blood setting in a static flag that can be read without an instance; Awake loads it
 * and SetBloodStatus saves each change.
 */
using UnityEngine;

public class SettingsManager : MonoBehaviour
{

    public static bool IS_BLOOD_ACTIVE;

    void Awake()
    {
        // A missing key gives 1, so blood is on by default.
        IS_BLOOD_ACTIVE = PlayerPrefs.GetInt("bloodactive", 1) == 1 ? true : false;
    }
  

    public static void SetBloodStatus(bool isActive)
    {
        PlayerPrefs.SetInt("bloodactive", isActive ? 1 : 0);
        IS_BLOOD_ACTIVE = isActive;
    }
}
