using UnityEngine;

/// <summary>
/// Hidden once the single-player tutorial has been completed.
/// </summary>
public class TutorialButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        //check if tutorial done
        if(PlayerPrefs.GetInt("TutorialDone", 0) == 1)
        {
            gameObject.SetActive(false);
        }
    }

}
