/*
 * Deactivates its object at start on every platform except iPhone, macOS player and tvOS.
 */
using UnityEngine;

public class DisableButtonIfNotIOS : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

		if (Application.platform != RuntimePlatform.IPhonePlayer
			&& Application.platform != RuntimePlatform.OSXPlayer
			&& Application.platform != RuntimePlatform.tvOS)
		{
			gameObject.SetActive(false);
		}


		
	}


}
