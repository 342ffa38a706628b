/*
 * Runs the multiplayer tutorials only when there is more than one player and one of its two
 * PlayerPrefs flags is unset. DoTutorial shows the basic bubble if its flag is unset. In
 * score-race mode it then shows the second bubble after five seconds of game time, checking the
 * mode but not that bubble's flag. Each bubble pauses the game and waits for a tap, as in the
 * single-player tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialMultiplayer : MonoBehaviour
{
    public GameObject tutorialBubble1;
    public GameObject tutorialBubble2;

    bool waitingForInput = false;

    // Start is called before the first frame update
    void Start()
    {
        if(PlayerCountManager.Instance.GetTotalPlayerCount() > 1)
        {
            // Either flag being unset starts the coroutine; each bubble is then checked separately
            // inside it.
            if (PlayerPrefs.GetInt("MultiplayerBasicTutorialDone", 0) == 0 || PlayerPrefs.GetInt("MultiplayerTutorialScoreRaceDone", 0) == 0)
            {
                StartCoroutine(DoTutorial());
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (waitingForInput)
        {
            if (Input.GetMouseButtonDown(0))
            {
                FindObjectOfType<TimeManager>().GoToNormalScale();
            }
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    FindObjectOfType<TimeManager>().GoToNormalScale();
                }
            }
        }
    }

    IEnumerator DoTutorial()
    {
        yield return new WaitForSeconds(0.3f);

        if(PlayerPrefs.GetInt("MultiplayerBasicTutorialDone", 0) == 0)
        {
            tutorialBubble1.SetActive(true);

            waitingForInput = true;

            FindObjectOfType<TimeManager>().PauseGame();

            waitingForInput = false;
            // A real-time wait, so it passes while the game is paused; taps are ignored until it
            // ends.
            yield return new WaitForSecondsRealtime(1.5f);
            waitingForInput = true;
            // This scaled wait finishes only after a tap has restarted time.
            yield return new WaitForSeconds(0.1f);

            tutorialBubble1.SetActive(false);

            PlayerPrefs.SetInt("MultiplayerBasicTutorialDone", 1);
        }

        // The score-race bubble is shown only when the mode is not last-man-standing.
        if(!PlayerCountManager.Instance.isLastManStanding)
        {
            // Five seconds of scaled game time after the basic bubble, or after start if the basic
            // bubble was skipped.
            yield return new WaitForSeconds(5);
            FindObjectOfType<TimeManager>().PauseGame();
            tutorialBubble2.SetActive(true);

            waitingForInput = false;
            yield return new WaitForSecondsRealtime(1.5f);
            waitingForInput = true;
            yield return new WaitForSeconds(0.1f);

            tutorialBubble2.SetActive(false);

            // Saved only once the bubble has been dismissed.
            PlayerPrefs.SetInt("MultiplayerTutorialScoreRaceDone", 1);
        }
    }
}
