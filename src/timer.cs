/*
 * Runs a countdown on the attached Image that shrinks its fill and fades it from green to red. At
 * zero it calls PlayScreenCtrl.AttemptShoot once and restarts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class timer : MonoBehaviour {

    private Image fillImg;
    private float time;
    public float timeAmt = 10;
	public PlayScreenController PlayScreenCtrl;
	public bool tekatis;

    // Use this for initialization
    void Start () {
        fillImg = GetComponent<Image>();
        time = timeAmt;
		tekatis = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (time >0 )
        {
			tekatis = false;
            time -= Time.deltaTime;
            // Fill and colour both track remaining time over total; 5 of 10 s left gives a half
            // fill halfway between red and green.
            fillImg.fillAmount = time / timeAmt;
            fillImg.color = Color.Lerp(Color.red, Color.green, time / timeAmt);
        }
        else if(tekatis == false)
        {
            shoottt();
			tekatis = true;
            
        }
	}

    public void sifirla()
    {
        timeAmt = 10;
        time = timeAmt;
        fillImg.fillAmount = 1f;
        
    }

    public void shoottt()
    {
        PlayScreenCtrl.AttemptShoot();
        timeAmt = 15;
        time = timeAmt;
        fillImg.fillAmount = 1f;
        // The later sifirla call sets timeAmt back to 10, so every restarted countdown lasts 10 s.
        sifirla();
		tekatis = false;
    }


} 
