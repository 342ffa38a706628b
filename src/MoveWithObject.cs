/*
 * Keeps this object at a fixed offset from a target, copying the target's movement on each enabled
 * axis every frame.
 */
using UnityEngine;

public class MoveWithObject : MonoBehaviour
{
	public Transform targetTransform;

	private float xOffset;
	private float yOffset;

	[Header("Movement Freedom")]
	public bool canMoveHorizontally = true;
	public bool canMoveVertically = true;

	public bool isFollowing = true;

	/// <summary>
	/// The offsets come from positions at Start, so targetTransform must be set by then. For
	/// example, object x 5 and target x 2 keep this object three units right of the target.
	/// </summary>
	void Start()
	{
		xOffset = transform.position.x - targetTransform.transform.position.x;
		yOffset = transform.position.y - targetTransform.transform.position.y;
	}

	void Update()
	{
		if (targetTransform != null && isFollowing)
		{
			Vector3 goal = transform.position;
			// A disabled axis keeps this object's current value, so it stays where it is on that
			// axis.
			if (canMoveHorizontally)
			{
				goal.x = targetTransform.position.x + xOffset;
			}
			if (canMoveVertically)
			{
				goal.y = targetTransform.position.y + yOffset;
			}
			transform.position = goal;
		}
	}
}
