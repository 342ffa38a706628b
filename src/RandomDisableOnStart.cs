/*
 * Hides the object at start unless a random whole number from 0 to 99 is at most chanceToStay. For
 * example, 50 keeps it 51 times in 100.
 */
using UnityEngine;

public class RandomDisableOnStart : MonoBehaviour
{
	public float chanceToStay = 50;

	void Start()
	{
        if (Random.Range(0, 100) > chanceToStay)
        {
            gameObject.SetActive(false);
        }
	}

	void Update()
	{

	}
}
