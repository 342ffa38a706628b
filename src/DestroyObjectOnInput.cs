/*
 * Destroys this object on the first frame any key or mouse button is held.
 */
using UnityEngine;

public class DestroyObjectOnInput : MonoBehaviour
{
	void Update()
	{
		if (Input.anyKey)
		{
			Destroy(gameObject);
		}
	}
}
