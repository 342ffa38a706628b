/*
 * Reloads the active scene by name; SceneObject wraps a serialized scene name that converts
 * implicitly to and from string.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartLevel : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}

	public void RestartNow()
	{

		SceneManager.LoadScene(SceneManager.GetActiveScene().name);

	}


}

[System.Serializable]
public class SceneObject
{
	[SerializeField] private string m_SceneName;

	/// <summary>
	/// Lets a SceneObject be passed straight to SceneManager.LoadScene.
	/// </summary>
	public static implicit operator string(SceneObject sceneObject)
	{
		return sceneObject.m_SceneName;
	}

	public static implicit operator SceneObject(string sceneName)
	{
		return new SceneObject() { m_SceneName = sceneName };
	}
}
