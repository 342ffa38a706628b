/*
 * Loads levelToLoad one and a half seconds after the scene starts, using a coroutine on scaled
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WaitAndLoadLevel : MonoBehaviour
{

	public string levelToLoad;

	void Start()
	{
		StartCoroutine(WaitAndLoad());
	}



	IEnumerator WaitAndLoad()
	{
		yield return new WaitForSeconds(1.5f);

		SceneManager.LoadScene(levelToLoad);
	}

}
