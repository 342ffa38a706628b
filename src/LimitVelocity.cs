/*
 * Caps a 2D Rigidbody's speed each frame at maxVelocityMagnitude while keeping its direction. For
 * example, velocity (6, 8) has magnitude 10 and becomes (3, 4) under a cap of 5.
 */
using UnityEngine;

public class LimitVelocity : MonoBehaviour
{
	private Rigidbody2D myRigidbody;

	public float maxVelocityMagnitude = 5;

	void Start()
	{
		myRigidbody = GetComponent<Rigidbody2D>();
	}

	void Update()
	{
		if (myRigidbody.velocity.magnitude > maxVelocityMagnitude)
		{
			myRigidbody.velocity = myRigidbody.velocity.normalized * maxVelocityMagnitude;
		}
	}
}
