/*
 * Saves the attached Slider's value under the "sensivityvalue" PlayerPrefs key whenever its change
 * handler runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class slidersensivitychange : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void slidechangesensivity() {
		float newsensivityvalue= GetComponent<Slider>().value;
		PlayerPrefs.SetFloat("sensivityvalue",newsensivityvalue);
	}
}
