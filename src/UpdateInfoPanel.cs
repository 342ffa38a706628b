/*
 * Shows an info panel once: if the PlayerPrefs flag is 0 or unset, it waits initialWaitingTime
 * seconds, opens the panel, then sets the flag to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UpdateInfoPanel : MonoBehaviour
{

	public float initialWaitingTime = 5.0f;
	public string playerPrefUpdateString = "Update_Topic";


	// Use this for initialization
	void Start()
	{

		if (PlayerPrefs.GetInt(playerPrefUpdateString, 0) == 0)
		{
			
			StartCoroutine(WaitAndShowPanel());
		}

	}

	IEnumerator WaitAndShowPanel()
	{
		yield return new WaitForSeconds(initialWaitingTime);

		GetComponent<AnimationManager>().OpenPanel();

		PlayerPrefs.SetInt(playerPrefUpdateString, 1);
	}

}
