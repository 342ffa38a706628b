using UnityEngine;

public class SetMoveInDirectionSpeed : MonoBehaviour
{
	public float newSpeed = 14;
	public string gameObjectTag = "Player";

	void Start()
	{
		// Find all the objects in the scene
		MoveInDirection[] all = Resources.FindObjectsOfTypeAll<MoveInDirection>();
		for (int i = 0; i < all.Length; i++)
		{
			// Note that if there are no such objects, the function does nothing
			if (all[i].CompareTag(gameObjectTag))
			{
				// Only objects whose tag matches gameObjectTag are changed.
				all[i].speed = newSpeed;
			}
		}
	}
}
