/*
 * Tints each sprite in players with the color at the same index of
 * ColorManager.Instance.playerColors, once, shortly after the scene starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ApplyColorsToPlayerSelection : MonoBehaviour
{

	public GameObject[] players;

	void Start () {

		StartCoroutine (ApplyColor());
	}


	/// <summary>
	/// Waits briefly so ColorManager.Instance is set before reading colors.
	/// </summary>
	IEnumerator ApplyColor () {

		yield return new WaitForSeconds (0.07f);

		Color[] colors = ColorManager.Instance.playerColors;

		for (int i = 0; i < players.Length; i++) {

			// Player i takes color i, so colors needs at least as many entries as players.
			players[i].GetComponent<SpriteRenderer> ().color = colors[i];
		}
	}

}
