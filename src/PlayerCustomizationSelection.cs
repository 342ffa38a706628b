/*
 * Previous/next stepper over player indices from minPlayerID to maxPlayerID: each step clamps the
 * index, then refreshes the arrow buttons, the label and the customization preview.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlayerCustomizationSelection : MonoBehaviour
{

	private int currentIndex;
	public int minPlayerID;
	public int maxPlayerID = 9;

	public Button previousButton;
	public Button nextButton;
	public TextMeshProUGUI displayText;

	public PlayerCustomizationScript customizationScript;

	void Start () {

		UpdateButtonsAndTextAndPlayer ();
	}

	public void PreviousPlayer () {
		
		// The bound check keeps the index in range, but the refresh still runs when already at a
		// bound.
		if (currentIndex > minPlayerID) {

			currentIndex -= 1;
		}

		UpdateButtonsAndTextAndPlayer ();
	}

	public void NextPlayer () {

		if (currentIndex < maxPlayerID) {
		
			currentIndex += 1;
		}

		UpdateButtonsAndTextAndPlayer ();
	}

	private void UpdateButtonsAndTextAndPlayer () {
		
		if (currentIndex == minPlayerID) {

			previousButton.interactable = false;

		} else {

			previousButton.interactable = true;

		}

		if (currentIndex == maxPlayerID) {

			nextButton.interactable = false;

		} else {

			nextButton.interactable = true;

		}

		// The label is one-based: index 0 shows "Player 1", and maxPlayerID 9 shows "Player 10".
		int textIndex = currentIndex + 1;

		displayText.text = "Player " + textIndex;

		customizationScript.selectedPlayerID = currentIndex;
		customizationScript.VisualizeCurrentPlayer ();

	}
}
