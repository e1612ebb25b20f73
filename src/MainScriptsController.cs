/*
 * Keeps its game object alive across scene loads and sets a 60 frames-per-second target.
 */
using UnityEngine;

public class MainScriptsController : MonoBehaviour {

    void Start()
    {
        DontDestroyOnLoad(gameObject);

        Application.targetFrameRate = 60;
    }
}
