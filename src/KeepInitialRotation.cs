/*
 * Locks the object's world rotation to its value at Start, undoing any rotation every frame.
 */
using UnityEngine;

public class KeepInitialRotation : MonoBehaviour
{
	private Quaternion initialRotation;

	void Start()
	{
		initialRotation = transform.rotation;
	}

	void Update()
	{
		transform.rotation = initialRotation;
	}
}
