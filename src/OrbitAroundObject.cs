/*
 * Circles the target about the world z axis at speed degrees per second. It then restores the
 * Start rotation, so only the position orbits.
 */
using UnityEngine;

public class OrbitAroundObject : MonoBehaviour
{
	public Transform objectToOrbit;

	public float speed = 15;

	private Quaternion initialRotation;

	void Start()
	{
		initialRotation = transform.rotation;
	}

	void Update()
	{
		transform.RotateAround(objectToOrbit.position, new Vector3(0, 0, 1.0f), speed * Time.deltaTime);
		transform.rotation = initialRotation;
	}
}
