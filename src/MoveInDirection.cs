using UnityEngine;

/// <summary>
/// Moves an object in a certain direction.
/// </summary>
public class MoveInDirection : MonoBehaviour
{
	/// <summary>
	/// Direction of motion.
	/// </summary>
	public Vector3 direction;

	/// <summary>
	/// Speed of motion.
	/// </summary>
	public float speed;

	public float temporarySpeedBoost;

	public float speedBoostReduction = 2;

	public bool useWorldCoordinates;

	void Start()
	{

	}

	void Update()
	{
		if (!useWorldCoordinates)
		{
			// Local space by default, so direction turns with the object's rotation.
			transform.Translate(direction * (speed + temporarySpeedBoost) * Time.deltaTime);
		}
		else
		{
			transform.Translate(direction * (speed + temporarySpeedBoost) * Time.deltaTime, Space.World);
		}

		if (temporarySpeedBoost > 0)
		{
			// Boost decays linearly; e.g. 4 with reduction 2 is gone after 2 seconds.
			temporarySpeedBoost -= Time.deltaTime * speedBoostReduction;

			// Clamped so overshoot never slows the object below its base speed.
			if (temporarySpeedBoost < 0)
			{
				temporarySpeedBoost = 0;
			}
		}
	}

	/// <summary>
	/// Boosts stack; a negative value below the current boost slows the object until the next
	/// boost.
	/// </summary>
	public void AddTemporarySpeedBoost(float value)
	{
		temporarySpeedBoost += value;
	}
}
