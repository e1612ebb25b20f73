/*
 * Passes map button presses to LevelsManager as mission group changes and, at start, stretches the
 * optional Soon text across the canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MapController : MonoBehaviour {

    LevelsManager LevelsMngr;
    Canvas MainCanvas;
    public Text Soon;

	// Use this for initialization
	void Start () {
        LevelsMngr= GameObject.FindGameObjectWithTag("MainScripts").GetComponent<LevelsManager>();
        MainCanvas = GameObject.FindGameObjectWithTag("MainCanvas").GetComponent<Canvas>();

        if(Soon!=null){
            // Gives the canvas width in canvas units: a canvas 1920 pixels wide at scale factor 2
            // gives 960, so the text is made 960 wide and placed at x 480.
            float w=MainCanvas.pixelRect.width/MainCanvas.scaleFactor;
            Soon.rectTransform.sizeDelta=new Vector2(w,100);
            Soon.rectTransform.localPosition=new Vector3(w*0.5f,Soon.rectTransform.localPosition.y,Soon.rectTransform.localPosition.z);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ChangeMissionGroup(int id)
    {
        LevelsMngr.ChangeMissionGroup(id);
    }

    public void TutorialGame(int id)
    {
        LevelsMngr.ChangeMissionGroup(id);
    }
}
