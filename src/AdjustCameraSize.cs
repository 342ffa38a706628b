/*
 * Widens an orthographic camera on wake-up so at least worldWidthInUnits world units fit across
 * the screen. It only ever grows the size, never shrinks it.
 */
using UnityEngine;

public class AdjustCameraSize : MonoBehaviour
{
	public float worldWidthInUnits = 20;

	void Awake()
	{
		float current = GetComponent<Camera>().orthographicSize;
		float ratio = (float)(Screen.width) / (float)(Screen.height);
		float desiredOrthogrSize = worldWidthInUnits / ratio;

		// Orthographic size is half the visible height. For example, a width of 20 at 16:9 gives
		// 20 / 1.78 ≈ 11.25, so the size becomes 5.625.
		if (desiredOrthogrSize / 2 > current)
		{
			GetComponent<Camera>().orthographicSize = desiredOrthogrSize / 2;
		}
	}

	void Start()
	{

	}

	void Update()
	{

	}
}
