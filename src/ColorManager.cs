/*
 * Keeps two arrays of player colours: playerColors, which GetPlayerColor reads, and
 * customizeColors, a draft that ChangeCustomizeColor edits. ApplyCustomizedColors copies the draft
 * over the colours in use. DiscardCustomizedColors copies those colours back into the draft, and
 * the reset copies the inspector colours into it. Only SavePlayerColors writes PlayerPrefs, which
 * Awake reads back on startup.
 */
using UnityEngine;

/// <summary>
/// Singleton that holds the player colours and survives scene loads. The customization screen edits
/// a working copy, which ApplyCustomizedColors makes the colours in use.
/// </summary>
public class ColorManager : MonoBehaviour
{
    public static ColorManager Instance;

    // One per player, set in the inspector.
    public Color[] originalPlayerColors;

    public Color[] playerColors;
    private Color[] customizeColors;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            // Returning here keeps the duplicate from reading PlayerPrefs.
            return;
        }

        // Saved colours win; players without any keep their original colour.
        playerColors = (Color[])originalPlayerColors.Clone();
        for (int i = 0; i < playerColors.Length; i++)
        {
            // Only the R key is checked, because SavePlayerColors writes all four channels
            // together.
            if (PlayerPrefs.HasKey("PlayerColor" + i + "R"))
            {
                playerColors[i] = new Color(PlayerPrefs.GetFloat("PlayerColor" + i + "R"), PlayerPrefs.GetFloat("PlayerColor" + i + "G"),
                    PlayerPrefs.GetFloat("PlayerColor" + i + "B"), PlayerPrefs.GetFloat("PlayerColor" + i + "A"));
            }
        }
        // The draft starts as a copy, so edits leave playerColors untouched until applied.
        customizeColors = (Color[])playerColors.Clone();
    }

    public Color GetPlayerColor(int playerID)
    {
        return playerColors[playerID];
    }

    public Color GetCustomizeColor(int playerID)
    {
        return customizeColors[playerID];
    }

    public void ChangeCustomizeColor(int playerID, Color color)
    {
        customizeColors[playerID] = color;
    }

    public void ApplyCustomizedColors()
    {
        // This does not persist anything; call SavePlayerColors afterwards to keep the colours.
        playerColors = (Color[])customizeColors.Clone();
    }

    public void SavePlayerColors()
    {
        // Player 0's keys are "PlayerColor0R" through "PlayerColor0A".
        for (int i = 0; i < playerColors.Length; i++)
        {
            PlayerPrefs.SetFloat("PlayerColor" + i + "R", playerColors[i].r);
            PlayerPrefs.SetFloat("PlayerColor" + i + "G", playerColors[i].g);
            PlayerPrefs.SetFloat("PlayerColor" + i + "B", playerColors[i].b);
            PlayerPrefs.SetFloat("PlayerColor" + i + "A", playerColors[i].a);
        }
    }

    public void DiscardCustomizedColors()
    {
        customizeColors = (Color[])playerColors.Clone();
    }

    public void ResetCustomizeColorsToOriginalColors()
    {
        customizeColors = (Color[])originalPlayerColors.Clone();
    }
}
