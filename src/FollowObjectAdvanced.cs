/*
 * Each LateUpdate, eases this object toward a player position plus an offset, with a separate dead
 * zone and movement switch for each direction. When no player is set, one polling coroutine looks
 * every 0.1 s for an object tagged "Player" until one appears. The most recently awakened instance
 * is exposed through a static field.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Follows an object and applies an offset.
/// </summary>
public class FollowObjectAdvanced : MonoBehaviour
{
    /// <summary>
    /// Each instance's Awake overwrites this, so with several in a scene it points at the last one
    /// awakened.
    /// </summary>
    public static FollowObjectAdvanced instance;

    public GameObject player;
    /// <summary>
    /// Stops LateUpdate from starting a second search coroutine while one is already polling.
    /// </summary>
    private bool searchingForPlayer;

    /// <summary>
	/// The camera offset values, used to maintain a desired distance from the player.
	/// </summary>
    [Header("Camera Offset")]
    public float xOffset = 4.0f;

    public float yOffset = 4.0f;

    /// <summary>
    /// The target only moves on an axis once the player is farther than the margin for that side
    /// from the offset position.
    /// </summary>
    [Header("Margin Distances")]
    [SerializeField]
    private float marginDistanceXLeft;

    [SerializeField]
    private float marginDistanceXRight;

    [SerializeField]
    private float marginDistanceYUp;

    [SerializeField]
    private float marginDistanceYDown;

    /// <summary>
    /// Used to set transition speed between camera and player.
    /// </summary>
    [Space(10)]
    public float followSpeed = 10.0f;
    public bool isFollowing = true;
    private Vector3 myCurrentTargetPosition;

    [Header("Movement Freedom")]
    public bool canMoveUp = true;
    public bool canMoveDown = true;
    public bool canMoveLeft = true;
    public bool canMoveRight = true;


    private void Awake()
    {
        instance = this;
    }

    void LateUpdate()
    {
        if (player != null)
        {
            if (isFollowing)
            {
                // The target starts at the current position, so an axis stays put unless a check
                // below moves it.
                myCurrentTargetPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);

                // Negative deltaX means the player is right of the offset spot. For example,
                // camera x 10, player x 8 and xOffset 4 give -2; with marginDistanceXRight 1 and
                // canMoveRight set, the target x becomes 12.
                float deltaX = transform.position.x - player.transform.position.x - xOffset;
                if (deltaX < 0 && canMoveRight && Mathf.Abs(deltaX) > marginDistanceXRight)
                {
                    myCurrentTargetPosition.x = player.transform.position.x + xOffset;
                }
                if (deltaX > 0 && canMoveLeft && Mathf.Abs(deltaX) > marginDistanceXLeft)
                {
                    myCurrentTargetPosition.x = player.transform.position.x + xOffset;
                }



                float deltaY = transform.position.y - player.transform.position.y - yOffset;
                // Negative deltaY means the player is above the offset spot. The target then moves
                // to player.y + yOffset if the up margin is passed and upward movement is allowed.
                if (deltaY < 0 && canMoveUp && Mathf.Abs(deltaY) > marginDistanceYUp)
                {
                    myCurrentTargetPosition.y = player.transform.position.y + yOffset;
                }
                if (deltaY > 0 && canMoveDown && Mathf.Abs(deltaY) > marginDistanceYDown)
                {
                    myCurrentTargetPosition.y = player.transform.position.y + yOffset;
                }
                // Lerp covers the fraction Time.deltaTime * followSpeed of the remaining gap each
                // frame, so movement eases in. A fraction of 1 or more is clamped and jumps
                // straight to the target.
                transform.position = Vector3.Lerp(transform.position, myCurrentTargetPosition, Time.deltaTime * followSpeed);

            }
        }
        else if (!searchingForPlayer)
        {
            StartCoroutine(SearchForPlayer());
            searchingForPlayer = true;
        }
    }

    /// <summary>
    /// Polls every 0.1 s until an object tagged Player exists, then clears the flag so a later loss
    /// of the player starts a new search.
    /// </summary>
    IEnumerator SearchForPlayer()
    {
        while (player == null)
        {
            yield return new WaitForSeconds(0.1f);
            player = GameObject.FindWithTag("Player");
        }
        searchingForPlayer = false;
    }
}
