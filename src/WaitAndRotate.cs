/*
 * After an initial wait, turns the object about z in timed bursts separated by standstill pauses.
 * A coroutine toggles a flag that Update reads each frame.
 */
using UnityEngine;
using System.Collections;

public class WaitAndRotate : MonoBehaviour
{
	public float firstWaitingTime = 3;
	public float rotationTime = 10;
	public float rotationSpeed = -0.1f;
	private bool isRotating;
	public bool repeat = true;
	public float standstillTime = 10;

	void Start()
	{
		StartCoroutine(WaitAndRotateEnum());
	}

	void Update()
	{
		if (isRotating)
		{
			// The step is per frame; the -z axis times the negative default speed gives a positive
			// z turn of 0.1° each frame.
			transform.Rotate(new Vector3(0, 0, -1) * rotationSpeed);
		}
	}

	IEnumerator WaitAndRotateEnum()
	{
		yield return new WaitForSeconds(firstWaitingTime);

		do
		{
			isRotating = true;
			yield return new WaitForSeconds(rotationTime);

			isRotating = false;
			yield return new WaitForSeconds(standstillTime);
		} while (repeat);
	}
}
