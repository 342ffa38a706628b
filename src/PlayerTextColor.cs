/*
 * Colors a TextMeshPro with playerID's color at start; the death particles spawned in
 * KillPlayerTemporarly get their playerID set before Start runs.
 */
using TMPro;
using UnityEngine;

public class PlayerTextColor : MonoBehaviour
{
    public int playerID;

    public float alphaValue = 1;
    private void Start()
    {
        Color myColor = ColorManager.Instance.GetPlayerColor(playerID);
        myColor.a = alphaValue;
        GetComponent<TextMeshPro>().color = myColor;
    }
}
