/*
 * Runs the single-player tutorial until it has once reached its end. After set delays it shows
 * three texts in turn, pausing the game with each one, and a click or touch resumes time through
 * TimeManager. The tutorial enemy appears between the first and second text. Reaching the end
 * saves "TutorialDone", so later runs deactivate this object in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public GameObject firstText;
    public GameObject tutorialEnemy;

    public GameObject secondText;

    public GameObject thirdText;

    public float firstWaitingTime = 0.3f;
    public float secondWaitingTime = 1;
    public float thirdWaitingTime = 1;
    public float fourthWaitingTime = 1;

    bool waitingForInput = false;

    void Start()
    {
        if (PlayerPrefs.GetInt("TutorialDone",0) == 0)
        {
            StartCoroutine(DoTutorial());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Input is only accepted after each pause's first 1.5 real seconds. If a tap triggers both
    /// branches, GoToNormalScale ignores the second call while a ramp is running.
    /// </summary>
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
        // Scaled waits count game time, so they do not pass while the game is paused.
        yield return new WaitForSeconds(firstWaitingTime);
        firstText.SetActive(true);
        FindObjectOfType<TimeManager>().PauseGame();
        waitingForInput = false;
        // This wait is in real time because the time scale is now 0.
        yield return new WaitForSecondsRealtime(1.5f);
        waitingForInput = true;
        // This scaled wait can only finish once a tap restarts time, so it works as a wait for the
        // player.
        yield return new WaitForSeconds(0.1f);

        firstText.SetActive(false);

        yield return new WaitForSeconds(secondWaitingTime);
        firstText.SetActive(false);
        tutorialEnemy.SetActive(true);

        yield return new WaitForSeconds(thirdWaitingTime);
        secondText.SetActive(true);
        FindObjectOfType<TimeManager>().PauseGame();
        waitingForInput = false;
        yield return new WaitForSecondsRealtime(1.5f);
        waitingForInput = true;
        yield return new WaitForSeconds(0.1f);

        secondText.SetActive(false);

        yield return new WaitForSeconds(fourthWaitingTime);
        thirdText.SetActive(true);
        FindObjectOfType<TimeManager>().PauseGame();
        waitingForInput = false;
        yield return new WaitForSecondsRealtime(1.5f);
        waitingForInput = true;
        yield return new WaitForSeconds(0.1f);

        thirdText.SetActive(false);

        // Saved only at the very end; leaving the scene earlier means the tutorial runs again next
        // time.
        PlayerPrefs.SetInt("TutorialDone", 1);

    }

}
