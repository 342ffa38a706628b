/*
 * Laser drawn from the player to the world origin while enabled: each frame it updates a two-point
 * line and a matching edge collider and scrolls the texture, and its trigger hits enemies, other
 * vulnerable players and other players' projectiles. Start reads the player ID and color from the
 * parent, then leaves the laser off until EnableLaser is called.
 */
using UnityEngine;

public class PlayerLaserLine : MonoBehaviour
{

	private LineRenderer myLineRend;
	private EdgeCollider2D myCollider;

	private bool laserEnabled;

	private int playerID;

	// Use this for initialization
	void Start()
	{
		playerID = GetComponentInParent<PlayerID>().playerID;

		myLineRend = GetComponent<LineRenderer>();
		myLineRend.material.color = ColorManager.Instance.GetPlayerColor(playerID);

		myCollider = GetComponent<EdgeCollider2D>();

		myLineRend.positionCount = 2;

		DisableLaser();
	}

	// Update is called once per frame
	void Update()
	{

		if (laserEnabled)
		{

			Vector3[] laserPos = { transform.position, new Vector3(0, 0, 0) };
			// Edge collider points are in local space, so both world points are converted with
			// InverseTransformPoint; the first always becomes the local origin.
			Vector2[] colliderPos = { transform.InverseTransformPoint(transform.position), transform.InverseTransformPoint(new Vector2(0, 0)) };

			myCollider.points = colliderPos;
			myLineRend.SetPositions(laserPos);

			// scroll laser texture
			Vector2 textScroll = myLineRend.material.GetTextureOffset("_MainTex");
			textScroll.x -= Time.deltaTime * 10.0f;
			myLineRend.material.SetTextureOffset("_MainTex", textScroll);
		}
	}

	public void DisableLaser()
	{
		myCollider.enabled = false;
		myLineRend.enabled = false;
		laserEnabled = false;
	}

	public void EnableLaser()
	{
		myCollider.enabled = true;
		myLineRend.enabled = true;
		laserEnabled = true;
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("Enemy"))
		{
			collision.GetComponent<JumperAndEnemyScript>().ActivateJumperOrEnemy(false, playerID);
		}

		// The laser's own player and invulnerable players are skipped; kills are credited to this
		// playerID.
		if (collision.CompareTag("Player") && collision.GetComponent<PlayerID>().playerID != playerID &&
			!collision.GetComponent<PlayerMovement>().isInvulnerable)
		{
			collision.GetComponent<PlayerMovement>().KillPlayerTemporarly(playerID);

			Debug.Log("i (" + collision.gameObject.name + ") died by laser line");
		}

		if (collision.CompareTag("Projectile") && collision.GetComponent<PlayerID>().playerID != playerID)
		{
			Destroy(collision.gameObject);
		}

	}
}
