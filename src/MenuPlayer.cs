/*
 * Menu decoration ball that bounces up off anything tagged Jumper and colors its sprite and trail
 * with its player's color, or white for a bot.
 */
using UnityEngine;

public class MenuPlayer : MonoBehaviour
{

	public float jumpForce = 30f;


	// Use this for initialization
	void Start()
	{

	}


	private void OnCollisionEnter2D(Collision2D collision)
	{

		if (collision.gameObject.CompareTag("Jumper"))
		{
			Rigidbody2D myBody = GetComponent<Rigidbody2D>();

			// Zeroing velocity first gives every bounce the same upward speed, jumpForce divided
			// by mass, whatever the fall speed.
			myBody.velocity = new Vector2(0, 0);
			myBody.AddForce(new Vector2(0, 1) * jumpForce, ForceMode2D.Impulse);
		}
	}

	public void ApplyPlayerColors()
	{
		Color mColor = ColorManager.Instance.GetPlayerColor(GetComponentInParent<PlayerID>().playerID);

		GetComponent<SpriteRenderer>().color = mColor;

		mColor.a = 0.7f;

		GetComponent<TrailRenderer>().material.color = mColor;

	}

	public void ApplyBotColors()
	{
		Color mColor = Color.white;

		GetComponent<SpriteRenderer>().color = mColor;

		mColor.a = 0.7f;

		GetComponent<TrailRenderer>().material.color = mColor;

	}

}
