using UnityEngine;

/// <summary>
/// Has no behaviour; disables nothing.
/// </summary>
public class DisableIfIOS : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}


}
