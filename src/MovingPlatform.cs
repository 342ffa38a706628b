/*
 * Moves an object back and forth along world y or x from its start point, plus a nudge that decays
 * toward zero. PingPong over time plus a start offset drives the oscillation. The public methods
 * let other code add a temporary nudge or shift the base position.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    private Vector3 initialPosition;

    public float startOffset;
    private Vector3 currentPosition;

    public Vector3 temporaryOffset;
    private float tempOffsetT;

    public bool movingVertically = true;
    public float speed = 4.0f;
    public float distance = 30.0f;
    public float temporaryOffsetReductionSpeed = 0.7f;

    public bool randomizeStartOffset = true;

    void Start()
    {
        initialPosition = transform.position;
        currentPosition = initialPosition;

        if (randomizeStartOffset)
        {
            // The range covers one full back-and-forth cycle of PingPong (distance each way), so
            // platforms start at random phases.
            startOffset = Random.Range(0.0f, distance * 2);
        }
    }

    void Update()
    {
        if (tempOffsetT < 1)
        {
            // tempOffsetT climbs from 0 to 1 at temporaryOffsetReductionSpeed per second. Lerping
            // toward zero by this growing fraction shrinks the nudge faster over time, and once
            // the fraction reaches 1 the nudge becomes zero.
            tempOffsetT += Time.deltaTime * temporaryOffsetReductionSpeed;
            temporaryOffset = Vector3.Lerp(temporaryOffset, new Vector3(0, 0, 0), tempOffsetT);
        }

        if (movingVertically)
        {
            // PingPong keeps the displacement between 0 and distance, so the platform travels
            // between its start point and distance units along the axis.
            currentPosition = new Vector3(initialPosition.x, initialPosition.y + Mathf.PingPong(Time.time * speed + startOffset, distance), initialPosition.z);
        }
        else
        {
            currentPosition = new Vector3(initialPosition.x + Mathf.PingPong(Time.time * speed + startOffset, distance), initialPosition.y, initialPosition.z);
        }
        currentPosition += temporaryOffset;
        transform.position = currentPosition;
    }

    public void AddTemporaryOffset(float xOffset, float yOffset, float zOffset)
    {
        // Resetting the fraction restarts the decay, so the combined nudge fades from its new,
        // larger value.
        tempOffsetT = 0;
        temporaryOffset += new Vector3(xOffset, yOffset, zOffset);
    }

    /// <summary>
    /// Shifts the base of the oscillation without changing its phase.
    /// </summary>
    public void AddToInitialPosition(Vector3 offsetVec)
    {
        initialPosition += offsetVec;
    }

    public void SetInitialPosition(Vector3 initPosition)
    {
        initialPosition = initPosition;
    }
}
