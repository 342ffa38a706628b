using UnityEngine;

/// <summary>
/// Disables its object on iPhone.
/// </summary>
public class DisableIfIOS : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			gameObject.SetActive(false);
		}
	}


}
