using UnityEngine;
using UnityEngine.SceneManagement;

//NOTE:     If we add other custom scenes besides gamelevels and MainMenu, we have to change some logic in
//          this LevelManager class inside Update() and MainMenu scene, where we don't instantiate escapeCanvasPrefab
public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance;

    public SceneObject[] availableGameLevels;
    public GameObject escapeCanvasPrefab;
    private GameObject escapeCanvas;

    public LevelManager()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        // The first instance survives scene loads; any later copy, such as one in a reloaded
        // scene, destroys itself.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            // GetKey stays true every frame the key is held, so this check keeps it to one canvas.
            if (escapeCanvas == null)
            {
                if (SceneManager.GetActiveScene().name != "MainMenu")
                {
                    escapeCanvas = Instantiate(escapeCanvasPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
                }
            }
        }
    }

    public void LoadLevel(int levelIndex)
    {
        // levelIndex must lie within availableGameLevels, or the indexing throws.
        SceneManager.LoadScene(availableGameLevels[levelIndex]);
    }
}
