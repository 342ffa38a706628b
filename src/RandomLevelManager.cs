/*
 * Keeps the first instance to start as a static singleton and returns a uniformly chosen scene
 * from availableScenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RandomLevelManager : MonoBehaviour
{
	public SceneObject[] availableScenes;

	public static RandomLevelManager Instance;

	private void Start()
	{
		if (Instance == null)
		{
			Instance = this;
		}
	}

	public SceneObject GetRandomScene()
	{
		return availableScenes[Random.Range(0, availableScenes.Length)];
	}

}
