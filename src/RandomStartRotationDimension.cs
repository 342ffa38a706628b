/*
 * At start, sets a random z rotation between minZRotation and maxZRotation and clears x and y.
 */
using UnityEngine;

public class RandomStartRotationDimension : MonoBehaviour
{
	public float minZRotation = -30;
	public float maxZRotation = 30;

	void Start()
	{
		transform.rotation = Quaternion.Euler(0.0f, 0.0f, Random.Range(minZRotation, maxZRotation));
	}
}
