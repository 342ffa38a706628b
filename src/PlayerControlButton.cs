using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


//button that is attached to player's movement
public class PlayerControlButton : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler
{

	/// <summary>
	/// Touch button controlling one player's movement, tinted with that player's color.
	/// </summary>
	public int playerID;

	private PlayerMovement myMovement;

	public bool isSinglePlayerButton;

	public float colorAlpha = 1.0f;

	//turn button off and don't do anything
	private void Awake()
	{
		// Always true in Awake, so the button starts hidden until SetPlayerMovement runs.
		if(myMovement == null)
		{
			GetComponent<Button>().interactable = false;
			GetComponent<Image>().enabled = false;
		}

	}

	//after Start (called from PlayerManager Start()), this function is called
	public void SetPlayerMovement(PlayerMovement movement)
	{

		this.myMovement = movement;

		Color mColor = ColorManager.Instance.GetPlayerColor(playerID);

		mColor.a = colorAlpha;

		GetComponent<Image>().color = mColor;

		GetComponent<Image>().enabled = true;
		GetComponent<Button>().interactable = true;

		//if it is a multiplayer button, but only one player, this button should not be activated anyway
		if (PlayerCountManager.Instance.playerCount == 1 && !isSinglePlayerButton)
		{
			this.gameObject.SetActive(false);
		}

		//if it is a single player button, but more than one player, this button should not be activated anyway
		if (PlayerCountManager.Instance.playerCount > 1 && isSinglePlayerButton)
		{
			this.gameObject.SetActive(false);
		}

	}


	public void OnPointerDown(PointerEventData eventData)
	{
		myMovement.SetMovingForward(true);
	}

	/// <summary>
	/// Dragging off the button stops movement as well as releasing it.
	/// </summary>
	public void OnPointerExit(PointerEventData eventData)
	{
		myMovement.SetMovingForward(false);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		myMovement.SetMovingForward(false);
	}


}
