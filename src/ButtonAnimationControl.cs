using UnityEngine;

public class ButtonAnimationControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Needs an Animator on the same object with a bool parameter named "isOpen".
    /// </summary>
    public void SetAnimatorIsOpen(bool value)
    {
        GetComponent<Animator>().SetBool("isOpen", value);
    }
}
