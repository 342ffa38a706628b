/*
 * Tints this object's SpriteRenderer with the color of the player found through the nearest
 * PlayerID in its parents, using alphaValue as opacity.
 */
using TMPro;
using UnityEngine;

public class PlayerSpriteColor : MonoBehaviour
{
    public float alphaValue = 1;
    private void Start()
    {
        Color myColor = ColorManager.Instance.GetPlayerColor(transform.GetComponentInParent<PlayerID>().playerID);
        myColor.a = alphaValue;
        GetComponent<SpriteRenderer>().color = myColor;
    }
}
