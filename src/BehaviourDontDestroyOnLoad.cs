/*
 * Keeps this object alive across scene loads once its Start has run.
 */
using UnityEngine;

public class BehaviourDontDestroyOnLoad : MonoBehaviour {
	void Start () {
		DontDestroyOnLoad(this.gameObject);
	}
}
