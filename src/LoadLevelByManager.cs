using UnityEngine;

/// <summary>
/// Hands its scene to LevelSelectionManager, which loads it.
/// </summary>
public class LoadLevelByManager : MonoBehaviour
{

	public SceneObject levelToLoad;


	// Use this for initialization
	void Start()
	{
		LevelSelectionManager.Instance.selectedLevel = levelToLoad;
		LevelSelectionManager.Instance.LoadSelectedLevel();
	}

	// Update is called once per frame
	void Update()
	{

		
	}
}
