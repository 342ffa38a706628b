using UnityEngine;

/// <summary>
/// Only holds a scene reference; performs no loading itself.
/// </summary>
public class LoadLevelByManager : MonoBehaviour
{

	public SceneObject levelToLoad;


	// Use this for initialization
	void Start()
	{

		
	}

	// Update is called once per frame
	void Update()
	{

		
	}
}
