/*
 * Shows one player's score and sets the "isOpen" animator bool on each update. It deactivates
 * itself when its player ID is beyond the player count, or when its single-player flag does not
 * match the game mode.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour
{
    public int playerID;
    TextMeshProUGUI myTextMesh;
    Animator myAnim;

    public bool isSinglePlayerScore = false;

    // Start is called before the first frame update
    void Start()
    {
        // IDs are zero-based, so with 2 players only IDs 0 and 1 stay visible.
        if(playerID >= PlayerCountManager.Instance.GetTotalPlayerCount())
        {
            gameObject.SetActive(false);
        }

        if (PlayerCountManager.Instance.GetTotalPlayerCount() == 1 && !isSinglePlayerScore)
        {
            gameObject.SetActive(false);
        }
        if (PlayerCountManager.Instance.GetTotalPlayerCount() > 1 && isSinglePlayerScore)
        {
            gameObject.SetActive(false);
        }

        // These lookups still run after SetActive(false), because deactivating does not stop the
        // rest of Start.
        myAnim = GetComponent<Animator>();

        myTextMesh = GetComponent<TextMeshProUGUI>();
    }
    
    public void UpdateScoreText()
    {
        myTextMesh.text = ScoreManager.Instance.GetPlayerScore(playerID).ToString();
        myAnim.SetBool("isOpen", true);
    }

}
