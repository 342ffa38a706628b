/*
 * Colors a UI TextMeshProUGUI once at start with the color ColorManager gives for playerID.
 */
using TMPro;
using UnityEngine;

public class PlayerUITextColor : MonoBehaviour
{
    public int playerID;

    private void Start()
    {
        Color myColor = ColorManager.Instance.GetPlayerColor(playerID);
        GetComponent<TextMeshProUGUI>().color = myColor;
    }
}
