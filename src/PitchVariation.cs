/*
 * Gives the attached AudioSource a random pitch between minValue and maxValue at start and, when
 * keepSwitching is set, picks a new pitch every half second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PitchVariation : MonoBehaviour
{
    public float minValue = 0.95f;
    public float maxValue = 1.05f;

    public bool keepSwitching;

    private AudioSource myAudio;

    void Start()
    {
        myAudio = GetComponent<AudioSource>();
        // Without an AudioSource on this object, nothing is changed and no coroutine starts.
        if (myAudio)
        {
            myAudio.pitch = Random.Range(minValue, maxValue);

            if (keepSwitching)
            {
                StartCoroutine(KeepSwitchingPitch());
            }

        }

    }

    void Update()
    {

    }

    private IEnumerator KeepSwitchingPitch()
    {
        while (keepSwitching)
        {
            yield return new WaitForSeconds(0.5f);

            myAudio.pitch = Random.Range(minValue, maxValue);

        }
    }
}
