/*
 * At start, sets a random whole-degree z rotation from 0 to 359 and clears x and y.
 */
using UnityEngine;

public class RandomStartRotation : MonoBehaviour
{
	void Start()
	{
		transform.rotation = Quaternion.Euler(0.0f, 0.0f, Random.Range(0, 360));
	}
}
