using UnityEngine;

/// <summary>
/// On jumpers (tag Jumper) and enemies (tag Enemy). A touched jumper or a shot enemy scores for that
/// player; a touched enemy gives nothing. Either way the object goes, which frees its spawner's slot.
/// </summary>
public class JumperAndEnemyScript : MonoBehaviour
{
    public int scoreValue = 1;

    /// <summary>
    /// touchedByPlayer is true where the car itself hit the object, false where its laser or weapon
    /// did.
    /// </summary>
    public void ActivateJumperOrEnemy(bool touchedByPlayer, int playerID)
    {
        if (CompareTag("Jumper") || !touchedByPlayer)
        {
            ScoreManager.Instance.IncreasePlayerScore(scoreValue * ScoreManager.Instance.GetPlayerMultiplier(playerID), playerID);
        }

        Destroy(gameObject);
    }
}
