/*
 * Player-count picker for the menu: the count is loaded from PlayerPrefs, clamped to
 * minPlayers..maxPlayers, written to PlayerCountManager and saved again on each change. Each
 * change also refreshes the menu players: with bots enabled all of them show, the first
 * playerCount in player colors and the rest white; otherwise only the first playerCount show.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class PlayerSelection : MonoBehaviour
{
	public int playerCount;

	public TextMeshProUGUI playerTextMesh;

	public Button decreaseButton;
	public Button increaseButton;

	public int minPlayers = 1;
	public int maxPlayers = 10;


	public GameObject[] menuPlayers;

	// Use this for initialization
	void Start()
	{
		// Saved count defaults to one and is clamped before it is pushed to the manager.
		playerCount = PlayerPrefs.GetInt("PlayerCount", 1);

		if (playerCount >= maxPlayers)
		{
			increaseButton.interactable = false;
			playerCount = maxPlayers;
		}

		if (playerCount <= minPlayers)
		{
			decreaseButton.interactable = false;
			playerCount = minPlayers;
		}

		PlayerCountManager.Instance.playerCount = playerCount;

		// Delayed by 0.01 s, so it runs in a later frame rather than during this Start.
		Invoke("VisualizeSelectedPlayers", 0.01f);

		
		
	}

	public void VisualizeSelectedPlayers()
	{
		if (PlayerCountManager.Instance.botEnabled)
		{
			for (int i = 0; i < menuPlayers.Length; i++)
			{
				menuPlayers[i].GetComponent<SpriteRenderer>().enabled = true;
				menuPlayers[i].GetComponent<TrailRenderer>().enabled = true;

				// Example: playerCount 3 with bots colors menu players 0–2 in player colors and 3
				// onward white.
				if (i < PlayerCountManager.Instance.playerCount)
				{
					menuPlayers[i].GetComponent<MenuPlayer>().ApplyPlayerColors();
				}
				else
				{
					menuPlayers[i].GetComponent<MenuPlayer>().ApplyBotColors();
				}

			}
		}
		else
		{
			// This loop indexes menuPlayers up to playerCount, so menuPlayers needs at least
			// maxPlayers entries.
			for (int i = 0; i < playerCount; i++)
			{
				menuPlayers[i].GetComponent<SpriteRenderer>().enabled = true;
				menuPlayers[i].GetComponent<TrailRenderer>().enabled = true;
				menuPlayers[i].GetComponent<MenuPlayer>().ApplyPlayerColors();
			}

			for (int i = playerCount; i < menuPlayers.Length; i++)
			{
				menuPlayers[i].GetComponent<SpriteRenderer>().enabled = false;
				menuPlayers[i].GetComponent<TrailRenderer>().enabled = false;
			}
		}


		VisualizeText();
	}

	private void VisualizeText()
	{
		// Singular only for exactly one: "1 Player", "2 Players".
		if (playerCount != 1)
		{
			playerTextMesh.text = playerCount + " Players";
		}
		else
		{
			playerTextMesh.text = playerCount + " Player";
		}


	}

	public void IncreasePlayers()
	{

		playerCount += 1;

		// Example: with maxPlayers 10, count 9 becomes 10, hits the bound and disables the
		// increase button; the same check clamps anything above the maximum.
		if (playerCount >= maxPlayers)
		{
			increaseButton.interactable = false;
			playerCount = maxPlayers;
		}

		decreaseButton.interactable = true;

		PlayerPrefs.SetInt("PlayerCount", playerCount);

		PlayerCountManager.Instance.playerCount = playerCount;

		VisualizeSelectedPlayers();


	}

	public void DecreasePlayers()
	{

		playerCount -= 1;

		if (playerCount <= minPlayers)
		{
			decreaseButton.interactable = false;
			playerCount = minPlayers;
		}

		increaseButton.interactable = true;

		PlayerPrefs.SetInt("PlayerCount", playerCount);

		PlayerCountManager.Instance.playerCount = playerCount;

		VisualizeSelectedPlayers();
	}




}
