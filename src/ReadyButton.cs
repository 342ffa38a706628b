/*
 * On first press sets Time.timeScale to 1 and hides itself; later presses do nothing.
 */
using UnityEngine;

public class ReadyButton : MonoBehaviour
{

	public bool readyWasSet;

	public void SetReady()
	{

		if (!readyWasSet)
		{

			Time.timeScale = 1f;
			this.readyWasSet = true;
			this.gameObject.SetActive(false);

		}
	}

}
