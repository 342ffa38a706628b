/*
 * Controls Time.timeScale. Start sets it to startTimeScale, and it ramps up to normalTimeScale on
 * the first key or mouse press, when GoToNormalScale is called, or after a real-time delay.
 * PauseGame sets the scale to 0. The two flags keep the ramp and the delayed start from running
 * twice at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    public float startTimeScale;
    public float normalTimeScale = 1;
    public float scaleChangeSpeed = 1;

    public bool normalTimeScaleOnInput = true;

    bool isGoingToNormalScale = false;
    bool hasMadeInput = false;

    bool preparingToGoToNormalScale = false;

    void Start()
    {
        Time.timeScale = startTimeScale;
    }

    private void Update()
    {
        if(normalTimeScaleOnInput)
        {
            if(!hasMadeInput)
            {
                // Input.anyKey includes mouse buttons; hasMadeInput makes this trigger only once.
                if(Input.anyKey)
                {
                    hasMadeInput = true;
                    GoToNormalScale();
                }
            }
        }
    }

    public void GoToNormalScale()
    {
        if (!isGoingToNormalScale)
        {
            isGoingToNormalScale = true;
            StartCoroutine(GoToNormalScaleEnum());
        }
    }

    public void GoToNormalScaleAfterTime(float waitingTime)
    {
        if (!preparingToGoToNormalScale)
        {
            preparingToGoToNormalScale = true;

            StartCoroutine(PrepareToGoToNormalScale(waitingTime));
        }
    }

    IEnumerator PrepareToGoToNormalScale(float waitingTime)
    {
        // Waits in real time, so the delay still ends while the time scale is 0.
        yield return new WaitForSecondsRealtime(waitingTime);
        GoToNormalScale();
    }

    IEnumerator GoToNormalScaleEnum()
    {
        while (Time.timeScale < normalTimeScale && isGoingToNormalScale)
        {
            // Uses unscaled delta, so the ramp moves even from 0; at speed 1, going from 0 to 1
            // takes about one second.
            Time.timeScale += Time.unscaledDeltaTime * scaleChangeSpeed;

            yield return new WaitForEndOfFrame();
        }

        // Snaps to the exact target, because the last step usually overshoots it.
        Time.timeScale = normalTimeScale;
        isGoingToNormalScale = false;
        // Clearing this flag allows GoToNormalScaleAfterTime to work again.
        preparingToGoToNormalScale = false;
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
        isGoingToNormalScale = false;
    }
}
