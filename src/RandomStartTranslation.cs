/*
 * At start, shifts the object once in its local space by a random amount per axis between min and
 * max.
 */
using UnityEngine;

public class RandomStartTranslation : MonoBehaviour
{
	public Vector3 minTranslation;
	public Vector3 maxTranslation;

	void Start()
	{
		transform.Translate(Random.Range(minTranslation.x, maxTranslation.x), Random.Range(minTranslation.y, maxTranslation.y), Random.Range(minTranslation.z, maxTranslation.z));
	}
}
