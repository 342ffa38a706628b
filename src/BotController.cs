/*
 * Makes a PlayerMovement act on its own: after a random 0.5–2 s delay it moves forward, then loops
 * forever, stopping for 1–3 s and moving for 8–9 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BotController : MonoBehaviour
{

	private PlayerMovement myMovement;

	// Use this for initialization
	void Start()
	{
		myMovement = GetComponent<PlayerMovement>();

		StartCoroutine(KeepMoving());
	}

	IEnumerator KeepMoving()
	{
		yield return new WaitForSeconds(Random.Range(0.5f, 2.0f));

		myMovement.SetMovingForward(true);

		while(true)
		{
			yield return new WaitForSeconds(Random.Range(1f, 3.0f));

			myMovement.SetMovingForward(true);

			yield return new WaitForSeconds(Random.Range(8f, 9f));

			myMovement.SetMovingForward(false);
		}
	}


}
