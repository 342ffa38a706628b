/*
 * Copies this button's mode flag onto PlayerCountManager, where scoring and the multiplayer
 * tutorial read it.
 */
using UnityEngine;

public class SetLastManStandingButton : MonoBehaviour
{
    public bool isLastManStanding;

    public void SetLastManStanding ()
    {
        PlayerCountManager.Instance.isLastManStanding = isLastManStanding;
    }
    
}
