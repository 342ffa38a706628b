/*
 * A trigger that re-enables the parent ScoreMultiplier when a player with the same ID enters it;
 * players with other IDs are ignored.
 */
using UnityEngine;

public class ScoreMultiplierActivator : MonoBehaviour
{
    int playerID;

    ScoreMultiplier myMultiplier;

    // Start is called before the first frame update
    void Start()
    {
        // GetComponentInParent also checks this object itself. Both lookups happen once, here.
        playerID = GetComponentInParent<PlayerID>().playerID;
        myMultiplier = GetComponentInParent<ScoreMultiplier>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            if(collision.GetComponent<PlayerID>().playerID == playerID)
            {
                myMultiplier.EnableMultiplierVisualsAndCollider();
            }
        }
    }

}
