using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

/// <summary>
/// Persists across scene loads and holds the level chosen in the menu; only the first instance
/// survives, later copies destroy themselves.
/// </summary>
public class LevelSelectionManager : MonoBehaviour
{

	public static LevelSelectionManager Instance;

	public SceneObject selectedLevel;

	private	void Start () {

		// singleton check
		if (Instance == null)
		{
			// First instance wins; registration happens in Start, so Awake code elsewhere must not
			// read Instance.
			Instance = this;

			// until world loading, don't destroy singleton object
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			// destroy any other singleton
			Destroy(this.gameObject);
		}

	}

	public void LoadSelectedLevel(){
		// SceneObject converts implicitly to its stored scene name string.
		SceneManager.LoadScene (this.selectedLevel);
	}

}
