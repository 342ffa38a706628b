/*
 * Shows player 0's final score and the stored high score, saving the score first when it beats the
 * stored "Highscore".
 */
using UnityEngine;
using TMPro;

public class SingleplayerScoreTexts : MonoBehaviour
{
    public TextMeshProUGUI endScoreTextMesh;
    public TextMeshProUGUI highScoreTextMesh;

    public void SetTexts()
    {
        int currentHighScore = PlayerPrefs.GetInt("Highscore", 0);
        int playerScore = ScoreManager.Instance.GetPlayerScore(0);
        // A tie does not count as a new high score, so the stored value is not rewritten.
        if (playerScore > currentHighScore)
        {
            
            PlayerPrefs.SetInt("Highscore", playerScore);
            currentHighScore = playerScore;
        }

        endScoreTextMesh.text = playerScore.ToString();
        highScoreTextMesh.text = currentHighScore.ToString();
    }

}
