/*
 * Hides its object at start unless ControlSettingsManager's selected control scheme equals
 * myControlType.
 */
using UnityEngine;

public class ControlSettingsSelector : MonoBehaviour
{

	public ControlSettingsManager.ControlSettingsEnum myControlType;

	// Use this for initialization
	void Start()
	{

		if (ControlSettingsManager.Instance.selectedControlSettings != myControlType)
		{
			gameObject.SetActive(false);
		}
	}
}
