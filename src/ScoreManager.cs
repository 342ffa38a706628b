/*
 * Keeps per-player scores and score multipliers in arrays indexed by player ID and sized by the
 * player count at Start. It refreshes the matching ScoreText components when a score changes. In
 * multiplayer score-race mode, reaching the target score ends the game. It also answers rank
 * queries by sorting players by score.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager Instance;
    public int[] playerScores;
    int[] playerMultipliers;

    ScoreText[] allScoreTexts;

    void Start()
    {
        
        // Instance and the arrays exist only after this Start runs, so callers must not use them
        // earlier.
        if (Instance == null)
        {
            Instance = this;
            playerScores = new int[PlayerCountManager.Instance.GetTotalPlayerCount()];
            playerMultipliers = new int[PlayerCountManager.Instance.GetTotalPlayerCount()];
            // The list is taken once here, and FindObjectsOfType returns only active objects.
            allScoreTexts = GameObject.FindObjectsOfType<ScoreText>();
            for (int i = 0; i < playerMultipliers.Length; i++)
            {
                // Multipliers start at 1; IncreasePlayerScore adds totalValue as given and does
                // not apply them.
                playerMultipliers[i] = 1;
            }
        }
    }


    public void IncreasePlayerScore(int totalValue, int playerID)
    {
        playerScores[playerID] += totalValue;

        // The game ends on score only with more than one player and when not in last-man-standing
        // mode.
        if (PlayerCountManager.Instance.GetTotalPlayerCount() != 1 && !PlayerCountManager.Instance.isLastManStanding)
        {
            if (playerScores[playerID] >= GameManager.Instance.multiplayerTargetScore)
            {
                GameManager.Instance.EndGame();
            }
        }

        UpdateScoreText(playerID);
    }

    void UpdateScoreText(int playerID)
    {
        for (int i = 0; i < allScoreTexts.Length; i++)
        {
            if (allScoreTexts[i].playerID == playerID)
            {
                allScoreTexts[i].UpdateScoreText();
            }
        }
    }

    public void UpdateAllTexts()
    {
        for (int i = 0; i < allScoreTexts.Length; i++)
        {
            allScoreTexts[i].UpdateScoreText();
        }
    }

    public int GetPlayerScore(int playerID)
    {
        return playerScores[playerID];
    }

    public int GetPlayerIDByRank(int rankID)
    {
        // A rank past the last index returns -1; negative ranks are not checked.
        if (rankID > playerScores.Length - 1)
        {
            return -1;
        }

        Dictionary<int, int> playerIDdictionary = new Dictionary<int, int>();

        for (int i = 0; i < playerScores.Length; i++)
        {
            playerIDdictionary.Add(i, playerScores[i]);
        }

        var sortedDict = from entry in playerIDdictionary orderby entry.Value ascending select entry;
        List<KeyValuePair<int, int>> list = sortedDict.ToList();
        // List.Sort is not stable, so tied players come out in no fixed order: with scores {5, 9,
        // 5}, rank 0 is player 1, but ranks 1 and 2 may be player 0 or player 2.
        list.Sort((pair1, pair2) => pair2.Value.CompareTo(pair1.Value));

        var returnValue = list[rankID].Key;
         

        return returnValue;
    }

    public void IncreaseScoreMultiplier(int value, int playerID)
    {
        playerMultipliers[playerID] += value;
    }
    public int GetPlayerMultiplier(int playerID)
    {
        return playerMultipliers[playerID];
    }
}
