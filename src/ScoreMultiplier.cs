/*
 * A per-player pickup shaped as a line between two points, drawn with a LineRenderer and hit
 * through a 2D trigger. It starts hidden with its collider off. When its player touches
 * ScoreMultiplierActivator, that calls EnableMultiplierVisualsAndCollider, which draws the line
 * and fades its colour in. When the same player then enters this trigger, it hides again, adds 1
 * to that player's multiplier in ScoreManager, and shows an animated label with the new multiplier
 * at the player's position.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ScoreMultiplier : MonoBehaviour
{
    public Transform point1;
    public Transform point2;

    public GameObject multiplierTextPivot;

    LineRenderer myLineRenderer;

    Color myDesiredColor;
    Color noAlphaColor;

    float colorT = 0;

    // Start is called before the first frame update
    void Start()
    {
        myLineRenderer = GetComponent<LineRenderer>();

        // Needs a PlayerID component on this object; the colour comes from ColorManager for that
        // player.
        myDesiredColor = ColorManager.Instance.GetPlayerColor(GetComponent<PlayerID>().playerID);
        noAlphaColor = myDesiredColor;
        // A fully transparent copy of the colour, used as the start of the fade-in.
        noAlphaColor.a = 0;

        myLineRenderer.material.color = myDesiredColor;

        GetComponent<Collider2D>().enabled = false;

        // Setting positionCount to 0 removes the line from view.
        DisableMultiplierVisualsAndCollider();

    }

    public void EnableMultiplierVisualsAndCollider()
    {
        // myLineRenderer is only set in Start, so calls made before Start do nothing.
        if (myLineRenderer)
        {
            myLineRenderer.positionCount = 2;
            // The endpoints are read once here; if point1 or point2 move later, the line does not
            // follow them.
            myLineRenderer.SetPosition(0, point1.position);
            myLineRenderer.SetPosition(1, point2.position);
            GetComponent<Collider2D>().enabled = true;
            StartCoroutine(ShowDesiredColor());
        }
        
    }

    public void DisableMultiplierVisualsAndCollider()
    {
        if (myLineRenderer)
        {
            myLineRenderer.positionCount = 0;
            GetComponent<Collider2D>().enabled = false;
        }
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            if(collision.GetComponent<PlayerID>().playerID == GetComponent<PlayerID>().playerID)
            {
                // Turning the collider off first means a further overlap cannot count again until
                // the pickup is re-enabled.
                DisableMultiplierVisualsAndCollider();

                IncreaseMultiplier();

                // Read after the increment, so a multiplier of 1 becomes 2 and the label says "2x
                // multiplier".
                int currentMultiplier = ScoreManager.Instance.GetPlayerMultiplier(GetComponent<PlayerID>().playerID);
                multiplierTextPivot.transform.position = collision.gameObject.transform.position;
                multiplierTextPivot.GetComponentInChildren<TextMeshPro>().text = currentMultiplier + "x multiplier";
                multiplierTextPivot.GetComponentInChildren<Animator>().SetBool("isOpen", true);

            }
        }
    }

    void IncreaseMultiplier()
    {
        ScoreManager.Instance.IncreaseScoreMultiplier(1, GetComponent<PlayerID>().playerID);
    }

    IEnumerator ShowDesiredColor ()
    {
        colorT = 0;
        while(colorT < 1)
        {
            // Multiplying by 3 makes the fade take about a third of a second. Time.deltaTime is
            // scaled time, so the fade slows with the time scale and stops at 0.
            colorT += Time.deltaTime * 3;
            myLineRenderer.material.color = Color.Lerp(noAlphaColor, myDesiredColor, colorT);
            yield return new WaitForEndOfFrame();
        }
    }

}
