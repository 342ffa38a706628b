/*
 * Rotates the object every frame by direction times speed degrees on each axis. If
 * randomizeDirection is set, the direction is picked at start from per-axis ranges.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour
{
	public Vector3 direction;

    [Header("Randomize Direction")]
    public bool randomizeDirection;
    public Vector3 minDirection;
    public Vector3 maxDirection;

    public float speed = 5;

    void Start()
	{
        if (randomizeDirection)
        {
            direction = new Vector3(Random.Range(minDirection.x, maxDirection.x), Random.Range(minDirection.y, maxDirection.y), Random.Range(minDirection.z, maxDirection.z));
        }
	}

    void Update()
	{
		// The step is applied per frame rather than per second, so the turn rate per second
		// follows the frame rate.
		transform.Rotate(direction * speed);
	}
}
