using UnityEngine;

/// <summary>
/// One per level scene. Ends the round once: stops the cars, shows the end screen and counts the
/// round toward the after-game ad.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    // ScoreManager ends a score race when a player reaches this.
    public int multiplayerTargetScore = 100;

    public GameObject endScreen;

    private bool gameEnded;

    void Awake()
    {
        Instance = this;
    }

    public void EndGame()
    {
        // A second call in the same round changes nothing.
        if (gameEnded)
        {
            return;
        }
        gameEnded = true;

        PlayerMovement[] players = FindObjectsOfType<PlayerMovement>();
        for (int i = 0; i < players.Length; i++)
        {
            // A car knocked out in the ending frame would come back when its KillPlayer ends.
            players[i].StopAllCoroutines();
            players[i].StopPlayer();
        }

        endScreen.SetActive(true);

        if (PlayerCountManager.Instance.GetTotalPlayerCount() == 1)
        {
            endScreen.GetComponentInChildren<SingleplayerScoreTexts>().SetTexts();
        }

        if (ShowAdAfterGame.Instance)
        {
            ShowAdAfterGame.Instance.IncreaseScore(1);
            ShowAdAfterGame.Instance.TryToShowAdd();
        }
    }
}
