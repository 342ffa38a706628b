/*
 * Shows the saved control scheme in a toggle array whose positions match the manager's indices,
 * and saves whichever toggle is on.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;


public class ControlSettingsMenu : MonoBehaviour
{
   public Toggle[] myToggles;


    private void Start()
    {
        ControlSettingsManager.Instance.LoadControlSettings();

        int index = ControlSettingsManager.Instance.GetSelectedIndex(); 

        myToggles[index].isOn = true;
    }

    public void HandleToggleChange()
    {
        // If several toggles are on, each is saved in turn, so the last one in the array wins.
        for (int i = 0; i < myToggles.Length; i++)
        {
            if (myToggles[i].isOn)
            {
                ControlSettingsManager.Instance.SetControlSettings(i);
            }
        }
    }
}
