/*
 * Toggles one AudioMixer parameter between 1 and -90 from a button, keeping the state in a
 * PlayerPrefs int (1 on, 0 off, missing treated as on), swapping the button sprite and sending a
 * soundOnOff analytics event on each toggle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.Analytics;

public class SoundOnOffMixer : MonoBehaviour
{

	public Sprite soundOnSprite;
	public Sprite soundOffSprite;


	public AudioMixer myMixer;

	public string variableNameOnMixer = "EffectsVolume";

	public string playerPrefVariable = "SoundOn";

	// Use this for initialization
	void Start()
	{

		Debug.Log("sound variable: " + variableNameOnMixer + ", " + PlayerPrefs.GetInt(playerPrefVariable));

		if (PlayerPrefs.GetInt(playerPrefVariable, 1) == 1)
		{
			GetComponent<Button>().image.sprite = soundOnSprite;
			// Mixer volume parameters are in decibels, where 1 is near unity gain and -90 lies
			// below the -80 dB floor.
			myMixer.SetFloat(variableNameOnMixer, 1f);
		}
		else if (PlayerPrefs.GetInt(playerPrefVariable) == 0)
		{
			GetComponent<Button>().image.sprite = soundOffSprite;
			myMixer.SetFloat(variableNameOnMixer, -90f);
		}
		
	}

	public void SwitchSound()
	{
		if (PlayerPrefs.GetInt(playerPrefVariable, 1) == 1)
		{
			PlayerPrefs.SetInt(playerPrefVariable, 0);
			GetComponent<Button>().image.sprite = soundOffSprite;
			myMixer.SetFloat(variableNameOnMixer, -90f);

			var customEvent = "soundOnOff";
			// The event data is keyed by the mixer parameter name, so separate toggles report
			// separately.
			var properties = new Dictionary<string, object> { { variableNameOnMixer, "Off" } };
			Analytics.CustomEvent(customEvent, properties);

		}
		else if (PlayerPrefs.GetInt(playerPrefVariable, 1) == 0)
		{
			PlayerPrefs.SetInt(playerPrefVariable, 1);
			GetComponent<Button>().image.sprite = soundOnSprite;
			myMixer.SetFloat(variableNameOnMixer, 1f);

			var customEvent = "soundOnOff";
			var properties = new Dictionary<string, object> { { variableNameOnMixer, "On" } };
			Analytics.CustomEvent(customEvent, properties);
		}
	}
}
