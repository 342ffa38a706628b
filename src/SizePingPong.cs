/*
 * Pulses the object's uniform scale between its starting x scale and largerScale, using a
 * ping-pong over accumulated time.
 */
using UnityEngine;

public class SizePingPong : MonoBehaviour
{
    //parameters
    public float largerScale = 1.2f;
    public float speed = 0.5f;

    float initialScale;
    float t, pingPongT;
    Vector3 largeScale, smallScale;

    public float startOffset;
    public bool randomizeStartOffset;

    void Start()
	{
        // Only the x scale is read, so the small end is uniform even if y and z started different.
        initialScale = transform.localScale.x;
        smallScale = new Vector3(initialScale, initialScale, initialScale);
        largeScale = new Vector3(largerScale, largerScale, largerScale);
        if (randomizeStartOffset)
        {
            startOffset = Random.Range(0.0f, 1);
        }
    }

    void Update()
	{
        pingPongT += Time.deltaTime * speed;
        // PingPong over 1 with speed 0.5 gives one grow-then-shrink cycle every 4 seconds.
        t = Mathf.PingPong(pingPongT + startOffset, 1);

        transform.localScale = Vector3.Lerp(smallScale, largeScale, t);
	}
}
