/*
 * Shows the countdown to the next energy point in this object's Text and decrements
 * EnergyManager.RemainingTime once per real-time second.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyTimerController : MonoBehaviour
{
    int prevSec;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Mathf.FloorToInt(Time.realtimeSinceStartup) != prevSec)
        {
            this.gameObject.GetComponent<Text>().text = EnergyManager.RemainingTime <= 0 ? "" : this.GetTimeText(EnergyManager.RemainingTime);
            EnergyManager.RemainingTime--;
            prevSec = Mathf.FloorToInt(Time.realtimeSinceStartup);
        }
    }

    string GetTimeText(int time)
    {
        // Formats minutes and zero-padded seconds, so 125 seconds becomes "2:05".
        return Mathf.Floor(time / 60).ToString() + ":" + (time % 60).ToString("D2");
    }
}
