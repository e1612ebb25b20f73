/*
 * Breaks the bottle: calling patlat waits 0.1 seconds, plays the glass clip on this object's
 * AudioSource, then destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bottle : MonoBehaviour
{
    private AudioSource audioSource;
    public AudioClip glasssound;
    void Start()
    {
        // Start must run before patlat, which uses this source.
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

   
     public void patlat()
    {
        StartCoroutine(patlat(0.1f));
    }

    IEnumerator patlat(float time)
    {
        yield return new WaitForSeconds(time);
        audioSource.PlayOneShot(glasssound);
        Destroy(this.gameObject);
    }
}
