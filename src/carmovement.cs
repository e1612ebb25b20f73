/*
 * Drives a traffic vehicle at 20 units per second each frame and destroys it once it leaves the
 * world z range.
 */
using UnityEngine;

public class carmovement : MonoBehaviour
{
    public GameObject trafficfinish;
    // Start is called before the first frame update
    void Start()
    {
        trafficfinish =GameObject.FindGameObjectWithTag("trafficfinish");
    }

    // Update is called once per frame
    void Update()

    {
        // Airplanes climb on local y, and everything else moves along local z.
        if(tag == "airplane")
        {
            transform.Translate(0, 20 * Time.deltaTime, 0);
        }
        else
        {
            transform.Translate(0, 0, 20 * Time.deltaTime);
        }
        // The range runs from z -160 up to the z of the object tagged trafficfinish.
        if (gameObject.transform.position.z > trafficfinish.gameObject.transform.position.z || gameObject.transform.position.z < -160)
        {
            Destroy(gameObject);
        }
    }
}
