/*
 * Holds one scene-surviving choice between left/right-button and joystick controls, saved in
 * PlayerPrefs as 0 or 1.
 */
using UnityEngine;

public class ControlSettingsManager : MonoBehaviour
{
    public static ControlSettingsManager Instance;
    public enum ControlSettingsEnum { leftRightButton, joystick };
    public ControlSettingsEnum selectedControlSettings;

    void Awake()
    {
        // Ensure only one instance of the ControlSettingsManager exists
        if (Instance == null)
        {
            // The first instance takes the static slot and survives scene loads, while any later
            // one destroys its own GameObject.
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public int GetSelectedIndex()
    {
        switch(selectedControlSettings){
            case ControlSettingsEnum.leftRightButton:
                return 0;
            case ControlSettingsEnum.joystick:
                return 1;
            default:
                return -1;
        }
    }

    public void LoadControlSettings(){
        int index = PlayerPrefs.GetInt("SelectedControls", 0);

        // A saved value other than 0 or 1 leaves the current selection unchanged.
        if (index == 0){
            selectedControlSettings = ControlSettingsEnum.leftRightButton;
        }
        else if (index == 1){
            selectedControlSettings = ControlSettingsEnum.joystick;
        }
    }

    public void SetControlSettings(int id)
    {
        // The id is saved before reloading, so an id outside 0 and 1 is still stored but does not
        // change selectedControlSettings.
        PlayerPrefs.SetInt("SelectedControls", id);
        LoadControlSettings();
    }
}
