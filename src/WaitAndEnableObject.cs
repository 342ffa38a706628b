/*
 * Activates every listed object together waitingTime seconds after Start. The delay counts scaled
 * time, or unscaled real time if useRealtime is set.
 */
using UnityEngine;
using System.Collections;

public class WaitAndEnableObject : MonoBehaviour
{
	public float waitingTime;
	public GameObject[] objectsToEnable;
	public bool useRealtime;

	void Start()
	{
		StartCoroutine(WaitAndEnable());
	}
	IEnumerator WaitAndEnable()
	{
		// Real time keeps the delay running even when Time.timeScale is 0.
		if (useRealtime)
		{
			yield return new WaitForSecondsRealtime(waitingTime);
		}
		else
		{
			yield return new WaitForSeconds(waitingTime);
		}

		for (int i = 0; i < objectsToEnable.Length; i++)
		{
			objectsToEnable[i].SetActive(true);
		}
	}
}
