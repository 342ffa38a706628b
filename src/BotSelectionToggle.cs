/*
 * Loads the saved bots-enabled flag, passes it to PlayerCountManager and refreshes
 * PlayerSelection's display, then sets the toggle from that flag one second later in a coroutine.
 * HandleToggleSwitch runs the other way: it reads the toggle, saves the flag to PlayerPrefs,
 * updates PlayerCountManager and refreshes the display again.
 */
using System.Collections;
using UnityEngine.UI;
using TMPro;
using UnityEngine;

public class BotSelectionToggle : MonoBehaviour
{
    public Toggle myToggle;
    private bool botsEnabled = true;

    private void Start()
    {
        // Check if bots are enabled based on the saved setting.
        if (PlayerPrefs.GetInt("BotsEnabled", 0) == 1)
        {
            botsEnabled = true;
        }
        else
        {
            botsEnabled = false;
        }

        PlayerCountManager.Instance.botEnabled = botsEnabled;

        FindObjectOfType<PlayerSelection>().VisualizeSelectedPlayers(); 

        StartCoroutine(WaitAndSetToggle());
    }

    public void HandleToggleSwitch()
    {
        if (myToggle.isOn)
        {
            botsEnabled = true;
            PlayerPrefs.SetInt("BotsEnabled", 1); // Save the change to PlayerPrefs
        }
        else
        {
            botsEnabled = false;
            PlayerPrefs.SetInt("BotsEnabled", 0); // Save the change to PlayerPrefs
        }

        PlayerCountManager.Instance.botEnabled = botsEnabled;

        FindObjectOfType<PlayerSelection>().VisualizeSelectedPlayers(); 
    }

    IEnumerator WaitAndSetToggle()
    {
        yield return new WaitForSeconds(1);
        myToggle.isOn = botsEnabled;
    }
}
