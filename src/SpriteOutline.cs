/*
 * Sets outline shader properties on this sprite through a property block every frame, and turns
 * the outline off when disabled.
 */
using UnityEngine;

public class SpriteOutline : MonoBehaviour
{
	private SpriteRenderer spriteRenderer;
	public Color color = Color.white;

	void OnEnable()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		UpdateOutline(true);
	}

	void OnDisable()
	{
		UpdateOutline(false);
	}

	void Update()
	{
		UpdateOutline(true);
	}

	private void UpdateOutline(bool outline)
	{
		// A property block changes only this renderer and leaves the shared material untouched.
		// Reading the existing block first keeps other properties already set on it.
		var mpb = new MaterialPropertyBlock();
		spriteRenderer.GetPropertyBlock(mpb);
		mpb.SetFloat("_Outline", outline ? 1f : 0f);
		mpb.SetColor("_OutlineColor", color);

		spriteRenderer.SetPropertyBlock(mpb);
	}
}
