/*
 * At start, puts this sprite on the other renderer's sorting layer, one order above it, so it
 * draws in front.
 */
using UnityEngine;

public class SortingLayerHigherThanOther : MonoBehaviour
{
	public SpriteRenderer otherRenderer;

	void Start()
	{
		GetComponent<SpriteRenderer>().sortingLayerName = otherRenderer.sortingLayerName;
		GetComponent<SpriteRenderer>().sortingOrder = otherRenderer.sortingOrder + 1;
	}
}
