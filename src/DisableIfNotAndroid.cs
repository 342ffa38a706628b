using UnityEngine;

public class DisableIfNotAndroid : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // In the Editor the platform is not Android, so the object is hidden there too.
        if(Application.platform != RuntimePlatform.Android) {
            this.gameObject.SetActive(false);
        }
    }
}
