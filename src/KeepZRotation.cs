/*
 * Each frame resets only the world z euler angle to its Start value, leaving x and y rotation
 * free.
 */
using UnityEngine;

public class KeepZRotation : MonoBehaviour
{
	private float initialZRotation;

	void Start()
	{
		initialZRotation = transform.rotation.eulerAngles.z;
	}

	void Update()
	{
		Vector3 rot = transform.rotation.eulerAngles;
		rot.z = initialZRotation;
		transform.rotation = Quaternion.Euler(rot);
	}
}
