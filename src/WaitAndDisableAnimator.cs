/*
 * Turns off the Animator on this object after secondsToWait seconds of scaled time, counted from
 * Start.
 */
using UnityEngine;
using System.Collections;

public class WaitAndDisableAnimator : MonoBehaviour
{
	public float secondsToWait = 5;

	void Start()
	{
		StartCoroutine(WaitAndDisable());
	}

	IEnumerator WaitAndDisable()
	{
		yield return new WaitForSeconds(secondsToWait);
		GetComponent<Animator>().enabled = false;
	}
}
