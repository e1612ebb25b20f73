/*
 * Prints a console line on start and whenever a physics collision begins on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class trigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        print("asdasd");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision other)
    {
        print("trigger");
    }
}
