/*
 * At start, gives each local scale axis its own random value between the matching min and max. The
 * defaults leave the scale at 1.
 */
using UnityEngine;

public class RandomStartScale : MonoBehaviour
{
	public Vector3 minScale = new Vector3(1, 1, 1);
	public Vector3 maxScale = new Vector3(1, 1, 1);

	void Start()
	{
		transform.localScale = new Vector3(Random.Range(minScale.x, maxScale.x), Random.Range(minScale.y, maxScale.y), Random.Range(minScale.z, maxScale.z));
	}
}
