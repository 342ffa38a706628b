using UnityEngine;

/// <summary>
/// Follows an object and applies an offset.
/// </summary>
public class FollowObject : MonoBehaviour
{
	[SerializeField]
	public GameObject objectToFollow;

	/// <summary>
	/// The distance that will trigger the camera to move to maintain a desired distance from the player.
	/// </summary>
	[SerializeField]
	private float marginDistanceX = 1;

	[SerializeField]
	private float marginDistanceY = 0.3f;

	/// <summary>
	/// The camera offset values, used to maintain a desired distance from the player.
	/// </summary>
	public float xOffset = 4.0f;

	public float yOffset = 4.0f;


    private Vector3 myCurrentTargetPosition;

	/// <summary>
	/// Used to set transition speed between camera and player.
	/// </summary>
	public float followSpeed = 10.0f;

	/// <summary>
	/// Determines whether the camera should be following the player.
	/// </summary>
	public bool isFollowing = true;

    void Start()
	{
		if (objectToFollow == null)
		{
			// Falls back to the "Player" tag when nothing is assigned.
			objectToFollow = GameObject.FindGameObjectWithTag("Player");
		}
	}
    void Update()
	{
		if (isFollowing)
		{
			if (objectToFollow == null)
			{
				// Searched every frame while missing, to pick up a respawned player.
				objectToFollow = GameObject.FindGameObjectWithTag("Player");
			}

			if (objectToFollow)
			{
                // Distance from the desired spot, i.e. player x plus xOffset; e.g. camera 10,
                // player 5, offset 4 gives 1.
                float xDistance = Mathf.Abs(transform.position.x - objectToFollow.transform.position.x - xOffset);
                myCurrentTargetPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);

                // Inside the margin the axis keeps its current value, giving a dead zone.
                if (xDistance > marginDistanceX)
                {
                    myCurrentTargetPosition.x = objectToFollow.transform.position.x + xOffset;
                }

                float yDistance = Mathf.Abs(transform.position.y - objectToFollow.transform.position.y - yOffset);

                if (yDistance > marginDistanceY)
                {
                    myCurrentTargetPosition.y = objectToFollow.transform.position.y + yOffset;
                }

                // Step scaled by remaining distance, so the camera eases in and slows near the
                // target.
                if (xDistance > marginDistanceX || yDistance > marginDistanceY)
                {
                    float distance = Vector3.Distance(myCurrentTargetPosition, transform.position);

                    // MoveTowards never passes the target even with a large deltaTime.
                    transform.position = Vector3.MoveTowards(transform.position, myCurrentTargetPosition, distance * Time.deltaTime * followSpeed);
                }
			}
		}
	}
}
