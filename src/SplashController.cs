/*
 * Waits three seconds of scaled time after the splash scene starts, then loads MainMenu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SplashController : MonoBehaviour 
{
	void Start () 
    {
        StartCoroutine(GoToMainMenu(3));
	}

    IEnumerator GoToMainMenu(float time)
    {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("MainMenu");
    }
}
