/*
 * Holds the current Enums.Screen value, which is set to Splash when the component starts.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour {

    public Enums.Screen ActiveScreen;


    void Start () {
        ActiveScreen = Enums.Screen.Splash;
    }
    

    void Update () {
    }
}
