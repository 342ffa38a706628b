using System.Collections;
using UnityEngine.UI;
using TMPro;
using UnityEngine;

/// <summary>
/// Bot settings control. Each change is written to PlayerPrefs, passed to PlayerCountManager and
/// redrawn in PlayerSelection.
/// </summary>
public class BotSelection : MonoBehaviour
{
    public Toggle myToggle;
    public Slider mySlider;
    public TextMeshProUGUI infoTextMesh;
    private float timer;
    private bool botsEnabled = true;

    private void Start()
    {
        // Check if bots are enabled based on the saved setting.
        if (PlayerPrefs.GetInt("BotsEnabled", 1) == 1)
        {
            botsEnabled = true;
        }
        else
        {
            botsEnabled = false;
        }

        // With no saved value, the minimum is 4 cars. A missing BotsEnabled key counts as enabled.
        int playerCount = PlayerPrefs.GetInt("BotCount", 4);

        // Initialize the slider's value to the saved bot count.
        mySlider.value = playerCount;

        infoTextMesh.text = "Min. number of cars: " + playerCount.ToString();

        // Set the bots enabled status in the PlayerCountManager singleton.
        PlayerCountManager.Instance.botEnabled = botsEnabled;
        PlayerCountManager.Instance.minPlayersBotFillCount = playerCount;

        // This runs after the manager is updated so the view draws the loaded settings.
        FindObjectOfType<PlayerSelection>().VisualizeSelectedPlayers(); 

        StartCoroutine(WaitAndSetToggle());
    }

    void Update()
    {
        timer += Time.deltaTime;
    }

    public void HandleSliderValueChanged()
    {
        // The cast truncates the slider's float value to a whole car count.
        int botCount = (int)mySlider.value;
        PlayerPrefs.SetInt("BotCount", botCount);

        PlayerCountManager.Instance.minPlayersBotFillCount = botCount;

        // Display the minimum number of cars.
        infoTextMesh.text = "Min. number of cars: " + botCount.ToString();

        //Update Colors
        FindObjectOfType<PlayerSelection>().VisualizeSelectedPlayers(); 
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

        // The minimum count slider is locked while bots are off.
        mySlider.interactable = myToggle.isOn;

        PlayerCountManager.Instance.botEnabled = botsEnabled;

        //Update Colors
        FindObjectOfType<PlayerSelection>().VisualizeSelectedPlayers(); 
    }

    /// <summary>
    /// This sets the toggle one second after Start. Changing isOn raises onValueChanged, so any
    /// handler bound to it runs again with the restored value.
    /// </summary>
    IEnumerator WaitAndSetToggle()
    {
        yield return new WaitForSeconds(1);
        myToggle.isOn = botsEnabled;
    }
}
