using UnityEngine;

/// <summary>
/// Singleton that holds the menu's choices for a round (players, bots, mode) and survives scene
/// loads.
/// </summary>
public class PlayerCountManager : MonoBehaviour
{
    public static PlayerCountManager Instance;

    // Human players; PlayerSelection sets it.
    public int playerCount = 1;
    public bool botEnabled;
    // "Min. number of cars": bots fill the round up to this count.
    public int minPlayersBotFillCount;
    public bool isLastManStanding;

    void Awake()
    {
        // Ensure only one instance of the PlayerCountManager exists
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A later copy destroys itself so the first instance stays the one in use.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The cars in a round: with bots on, the human count filled up to the minimum; with bots off,
    /// the human count.
    /// </summary>
    public int GetTotalPlayerCount()
    {
        if (botEnabled)
        {
            return Mathf.Max(playerCount, minPlayersBotFillCount);
        }
        return playerCount;
    }
}
