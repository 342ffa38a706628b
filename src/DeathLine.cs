/*
 * Destroys any object whose collider enters this trigger, in both 2D and 3D physics.
 */
using UnityEngine;

public class DeathLine : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(collision.gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
    }
}
