/*
 * Quits the application when QuitApp is called, e.g. from a button.
 */
using UnityEngine;

public class QuitApplication : MonoBehaviour
{

	public void QuitApp () {

		Application.Quit();
	}

}
