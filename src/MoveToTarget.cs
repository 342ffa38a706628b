/*
 * Moves straight toward the target's position at speed units per second and stops exactly on it
 * without overshooting.
 */
using UnityEngine;

public class MoveToTarget : MonoBehaviour
{
	public Transform target;

	public float speed;

	private Vector2 direction;

	void Start()
	{

	}

	void Update()
	{
		transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
	}
}
