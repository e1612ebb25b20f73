/*
 * Keeps a camera on the object tagged Target, searching each frame until one is found, and again
 * once it is destroyed, since a destroyed object tests false.
 */
#pragma warning disable 
using UnityEngine;

public class TargetCamScript : MonoBehaviour
{
    private GameObject Target;

	// Use this for initialization
	void Start () 
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (Target)
        {
            // Sits 1 unit up and 2.3 units forward in the target's local space, turned 180 degrees
            // about y to face back at it.
            gameObject.transform.position = Target.transform.TransformPoint(0, 1, 2.3f);
            Quaternion targetRot = Quaternion.Euler(Target.transform.rotation.eulerAngles.x, Target.transform.rotation.eulerAngles.y + 180, Target.transform.rotation.eulerAngles.z);
            gameObject.transform.rotation = targetRot;
        }
        else
        {
            Target = GameObject.FindGameObjectWithTag("Target");
        }
	}
}
