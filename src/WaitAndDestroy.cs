/*
 * Destroys this object timeToWait seconds after Start.
 */
using UnityEngine;

public class WaitAndDestroy : MonoBehaviour
{
	public float timeToWait = 1;

	void Start()
	{
		Destroy(gameObject, timeToWait);
	}
}
