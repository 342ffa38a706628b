/*
 * At start, schedules each listed object to be deactivated after its own delay, one coroutine per
 * entry, all timed from Start.
 */
using UnityEngine;
using System.Collections;

public class WaitAndDisableObjects : MonoBehaviour
{
	[System.Serializable]
	public class ObjectsAndTime
	{
		/// <summary>
		/// The object to deactivate and its delay in seconds.
		/// </summary>
		public GameObject o;
		public float t;
	}

	public ObjectsAndTime[] objectsToDisable;

	void Start()
	{
		for (int i = 0; i < objectsToDisable.Length; i++)
		{
			StartCoroutine(WaitAndDisableObject(objectsToDisable[i].o, objectsToDisable[i].t));
		}
	}

	IEnumerator WaitAndDisableObject(GameObject o, float t)
	{
		yield return new WaitForSeconds(t);
		o.SetActive(false);
	}
}
