/*
 * Binds a slider to an AudioMixer parameter: Start sets the slider range and restores the saved
 * value, and each change writes the slider value to both the mixer and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SoundOnOffMixerSlider : MonoBehaviour
{

	public AudioMixer myMixer;

	public Slider mySlider;

	public string variableNameOnMixer = "SoundVolume";

	public string playerPrefVariable = "SoundVolume";

	public float minVolume = -80f;
	public float maxVolume = 20f;

	// Use this for initialization
	void Start()
	{
		if (!mySlider)
		{
			mySlider = GetComponent<Slider>();
		}

		mySlider.minValue = minVolume;
		mySlider.maxValue = maxVolume;

		// An unsaved value defaults to 1, applied unchanged to both mixer and slider.
		float currentSoundValue = PlayerPrefs.GetFloat(playerPrefVariable, 1f);

		myMixer.SetFloat(variableNameOnMixer, currentSoundValue);

		mySlider.value = currentSoundValue;

	}

	//careful, this is called regularly and could be laggy
	public void ChangeSoundVolumeWithSlider()
	{

		myMixer.SetFloat(variableNameOnMixer, mySlider.value);

		PlayerPrefs.SetFloat(playerPrefVariable, mySlider.value);
	}

}
