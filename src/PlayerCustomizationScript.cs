/*
 * Lets the user recolor the player numbered selectedPlayerID, showing that player's customize
 * color from ColorManager in both the image and the color picker. Edits go back through
 * ColorManager, and ApplyChanges applies and saves them before PlayerSelection redraws its
 * players.
 */
using UnityEngine.UI;
using UnityEngine;

public class PlayerCustomizationScript : MonoBehaviour
{
    public int selectedPlayerID;
    public Image myImage;
    public ColorPicker colorPicker;

    void Start()
    {
        VisualizeCurrentPlayer();
    }

    public void VisualizeCurrentPlayer()
    {
        Color chosenColor = ColorManager.Instance.GetCustomizeColor(selectedPlayerID);
        myImage.color = chosenColor;
        colorPicker.CurrentColor = chosenColor;
    }

    public void ChangePlayerColor()
    {
        // The picker's color is stored first, so the refresh that follows reads back the stored
        // value.
        ColorManager.Instance.ChangeCustomizeColor(selectedPlayerID, colorPicker.CurrentColor);
        VisualizeCurrentPlayer();
    }

    public void ApplyChanges(){
        ColorManager.Instance.ApplyCustomizedColors();
        ColorManager.Instance.SavePlayerColors();

        //Update Colors
        FindObjectOfType<PlayerSelection>().VisualizeSelectedPlayers(); 
    }

    public void DiscardAllChanges(){
        ColorManager.Instance.DiscardCustomizedColors();
    }

    public void ResetChanges(){
        ColorManager.Instance.ResetCustomizeColorsToOriginalColors();
        VisualizeCurrentPlayer();
    }
}
