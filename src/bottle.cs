/*
 * Breaks the bottle: calling patlat waits 0.1 seconds, plays the glass clip where the bottle stands
 * at its AudioSource's volume, then destroys the object; the clip plays on after it is gone.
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
        AudioSource.PlayClipAtPoint(glasssound, transform.position, audioSource.volume);
        Destroy(this.gameObject);
    }
}
