/*
 * Shows or hides a panel through the Animator's "isOpen" bool, either at once or after a delay run
 * as a coroutine. On wake-up it either schedules an open, plus an optional later close, or closes
 * immediately.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class AnimationManager : MonoBehaviour
{
    Animator _anim;
    public bool isOpenOnStart;

    public float waitingTimeOnStart;
    public bool closeAfterStart;
    public float waitingTimeToClose;

    void Awake()
    {
            _anim = GetComponent<Animator>();
            // Both delays start counting together, so waitingTimeToClose is measured from wake-up,
            // not from the open. A close time shorter than the open time fires first, and the
            // later open leaves the panel open.
            if (isOpenOnStart)
            {
                OpenPanelAfterTime(waitingTimeOnStart);
                if (closeAfterStart)
                {
                    ClosePanelAfterTime(waitingTimeToClose);
               }
            }
            else
            {
                ClosePanel();
            }
        
    }

    public void OpenPanelAfterTime(float t)
    {
        StartCoroutine(WaitAndOpenPanel(t));
    }
    /// <summary>
    /// Waits t seconds of scaled time before setting the bool.
    /// </summary>
    IEnumerator WaitAndOpenPanel(float t)
    {
        yield return new WaitForSeconds(t);
        OpenPanel();
    }
    public void ClosePanelAfterTime(float t)
    {
        StartCoroutine(WaitAndClosePanel(t));
    }
    IEnumerator WaitAndClosePanel(float t)
    {
        yield return new WaitForSeconds(t);
        ClosePanel();
    }

    public void OpenPanel()
    {
            _anim.SetBool("isOpen", true);        
    }
    public void ClosePanel()
    {
            _anim.SetBool("isOpen", false);
        
    }
}
