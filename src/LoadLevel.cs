/*
 * Scene loading and app quitting for UI events, either at once or after a fixed coroutine delay:
 * one second for loads, half a second for quitting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void LoadLevelNow (string levelName) {
		
		SceneManager.LoadScene (levelName);
	
	}

	public void WaitAndLoadLevel (string levelName) {

		StartCoroutine (WaitAndLoadNow (levelName));

	}

	IEnumerator WaitAndLoadNow (string levelName) {

		// The delay runs on scaled time, so it stretches or stalls with Time.timeScale.
		yield return new WaitForSeconds (1.0f);

		SceneManager.LoadScene (levelName);

	}

	public void ExitAppNow () {

		Application.Quit ();

	}


	public void WaitAndExitApp () {

		StartCoroutine (WaitAndExitNow ());

	}

	IEnumerator WaitAndExitNow () {
		
		yield return new WaitForSeconds (0.5f);

		Application.Quit ();

	}

}
