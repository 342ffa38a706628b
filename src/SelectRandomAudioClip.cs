/*
 * Assigns a random clip from availableClips to the AudioSource and plays it, at start and on each
 * SelectClip call.
 */
using UnityEngine;


public class SelectRandomAudioClip : MonoBehaviour
{
    public AudioClip[] availableClips;

    void Start()
    {
        SelectClip();
    }

    public void SelectClip()
    {
        AudioClip selectedClip = availableClips[Random.Range(0, availableClips.Length)];
        GetComponent<AudioSource>().clip = selectedClip;

        GetComponent<AudioSource>().Play();
    }
  
}
