/*
 * Destroys the GameObject held in objectToDestroy whenever DestroyObject is called.
 */
using UnityEngine;

public class DestroyObjectButton : MonoBehaviour
{
    public GameObject objectToDestroy;

    public DestroyObjectButton()
    {
    }

    public void DestroyObject()
    {
        Destroy(objectToDestroy);
    }
}
