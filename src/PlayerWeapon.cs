/*
 * A projectile trigger owned by a player. It kills any other player it touches, crediting its
 * owner, and activates enemies. It is destroyed on hitting another player, an enemy or a Border.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]

public class PlayerWeapon : MonoBehaviour
{
    int playerID;

    private void Start()
    {
        playerID = GetComponentInParent<PlayerID>().playerID;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        // The owner's ID comes from the nearest PlayerID in its parents, so the shooter itself is
        // skipped; invulnerability isn't checked here.
        if (collision.CompareTag("Player") && collision.GetComponent<PlayerID>().playerID != playerID)
        {
            collision.GetComponent<PlayerMovement>().KillPlayerTemporarly(playerID);
            Debug.Log("i (" + collision.gameObject.name + ") died by weapon");

            Destroy(gameObject);
        }

        if (collision.CompareTag("Enemy"))
        {
            collision.GetComponent<JumperAndEnemyScript>().ActivateJumperOrEnemy(false, playerID);
            Destroy(gameObject);
        }

        if (collision.CompareTag("Border"))
        {
            Destroy(gameObject);
        }
    }

}
