/*
 * Mutes or unmutes all audio through AudioListener.volume, saved in the SoundOn PlayerPrefs key as
 * 1 or 0, and shows the matching sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOnOff : MonoBehaviour
{

	public Image targetRenderer;

	public Sprite soundOnSprite;
	public Sprite soundOffSprite;


	// Use this for initialization
	void Start()
	{
		if (PlayerPrefs.HasKey("SoundOn"))
		{

			// Stored values other than 1 or 0 leave sprite and volume untouched.
			if (PlayerPrefs.GetInt("SoundOn") == 1)
			{
				targetRenderer.sprite = soundOnSprite;

				AudioListener.volume = 1f;
			}

			else if (PlayerPrefs.GetInt("SoundOn") == 0)
			{
				targetRenderer.sprite = soundOffSprite;

				AudioListener.volume = 0f;
			}
		}

		else
		{

			// On first run the key is created as 1, so sound starts on.
			PlayerPrefs.SetInt("SoundOn", 1);

			targetRenderer.sprite = soundOnSprite;

			AudioListener.volume = 1f;
		}
	}

	public void SwitchSound()
	{
		if (PlayerPrefs.GetInt("SoundOn") == 1)
		{
			PlayerPrefs.SetInt("SoundOn", 0);
			targetRenderer.sprite = soundOffSprite;
			AudioListener.volume = 0f;

		}
		else if (PlayerPrefs.GetInt("SoundOn") == 0)
		{
			PlayerPrefs.SetInt("SoundOn", 1);
			targetRenderer.sprite = soundOnSprite;
			AudioListener.volume = 1f;
		}
	}
}
