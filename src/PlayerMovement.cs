/*
 * Drives one player circling the object tagged Center. Each physics step it counts down power-up
 * timers, rotates the player around the center at an eased speed, and keeps its velocity purely
 * radial under a pull toward the center. Touching the center, a jumper or a lower player sends it
 * outward with Jump. Start decides from PlayerCountManager whether this seat is human, bot or
 * removed. Power-up durations arrive through the Set...Time methods and are spent by
 * CheckPowerUps. KillPlayerTemporarly either respawns the player through the KillPlayer coroutine,
 * removes it for the rest of a last-man-standing round, or ends a single-player game.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class PlayerMovement : MonoBehaviour
{
    private Transform centerTransform;
    private Rigidbody2D myBody;

    /// <summary>
    /// Base points a killer earns, multiplied by the killer's ScoreManager multiplier in
    /// KillPlayerTemporarly.
    /// </summary>
    public int scoreValue = 20;

    /// <summary>
    /// Strength of the constant force toward the center that MoveUpAndDown adds each physics step.
    /// </summary>
    public float gravityScale = 10f;
    public float jumpForce = 20f;
    /// <summary>
    /// Target angular speed in degrees per second for RotateAround; the faster-movement power-up
    /// raises the target to 1.4 times this.
    /// </summary>
    public float forwardSpeed = 15f;
    private float currentSpeed;
    /// <summary>
    /// Seconds for speedT to climb from 0 to 1 while moving forward; breakingTime does the same
    /// when stopping.
    /// </summary>
    public float accelerationTime = 0.5f;
    public float breakingTime = 0.1f;
    /// <summary>
    /// Lerp parameter that SetMovingForward resets to 0 whenever the forward intent changes; once
    /// it reaches 1, the current speed equals its target.
    /// </summary>
    private float speedT;
    private bool isMovingForward;

    /// <summary>
    /// Each remaining...Time field is a countdown in seconds, and its power-up is active only while
    /// the value is above zero.
    /// </summary>
    private float remainingQuickCircleTime;

    private float remainingLaserTime;

    private float remainingSizeUpgradeTime;

    private float remainingFasterMovementTime;

    private float remainingMegaJumpTime;

    public GameObject sizeUpgradeIndicator;
    public GameObject fasterMovementIndicator;

    /// <summary>
    /// Set by the quick-circle and size power-ups and during respawn. It stops player-contact kills
    /// and Enemy-trigger kills, but DeathEnemy triggers and PlayerWeapon hits still kill.
    /// </summary>
    public bool isInvulnerable;

    /// <summary>
    /// False while dead or stopped; FixedUpdate then skips movement and hides the line to the
    /// center.
    /// </summary>
    private bool canMove = true;

    private LineRenderer myLineRenderer;
    private PlayerLaserLine myLaser;

    private int playerID;

    public GameObject deathParticles;

    private AudioSource myAudio;
    public AudioClip jumpSound;
    public AudioClip deathSound;

    /// <summary>
    /// Set only in a last-man-standing round; OneOrFewerPlayersAlive counts only players without
    /// it.
    /// </summary>
    public bool isPermaDead;

    private void Start()
    {
        // Requires an object tagged Center in the scene; every distance and direction in this
        // class is measured from it.
        centerTransform = GameObject.FindGameObjectWithTag("Center").transform;

        playerID = GetComponent<PlayerID>().playerID;

        myBody = GetComponent<Rigidbody2D>();

        // A playerID at or above the human player count means no human holds this seat: it becomes
        // a bot when bots are enabled, otherwise the object is destroyed. Example: with
        // playerCount 2, IDs 0 and 1 are human and ID 2 is a bot or removed.
        if (PlayerCountManager.Instance.playerCount <= playerID)
        {
            if (PlayerCountManager.Instance.botEnabled)
            {
                GetComponent<BotController>().enabled = true;
            }
            else
            {
                Destroy(gameObject);
                // Destroy takes effect at the end of the frame, so returning here keeps the rest
                // of setup from running on a removed player.
                return;
            }
        }
        else
        {
            // go through each button, and if their playerID matches, call them and add playerMovement to them
            PlayerControlButton[] controlbuttons = FindObjectsOfType<PlayerControlButton>();
            for (int i = 0; i < controlbuttons.Length; i++)
            {
                if (controlbuttons[i].playerID == playerID)
                {
                    controlbuttons[i].SetPlayerMovement(this);
                }
            }
        }

        myLaser = GetComponentInChildren<PlayerLaserLine>();

        myLineRenderer = GetComponent<LineRenderer>();
        if (myLineRenderer)
        {
            // The line to the center and the trail take this player's color from ColorManager.
            myLineRenderer.material.color = ColorManager.Instance.GetPlayerColor(playerID);

        }
        if (GetComponent<TrailRenderer>())
        {
            GetComponent<TrailRenderer>().material.color = ColorManager.Instance.GetPlayerColor(playerID);
        }


        // Snaps the player to the fixed start radius before play begins.
        SetPlayerPositionCloseToCenter();

        myAudio = GetComponent<AudioSource>();
    }

    private void FixedUpdate()
    {
        // Timers tick even while canMove is false, which lets the 3-second respawn invulnerability
        // set in KillPlayer count down before control returns.
        CheckPowerUps();

        if (canMove)
        {
            MoveForward();
            MoveUpAndDown();

            if (myLineRenderer)
            {
                // Redrawn every step so the two-point line follows the player to the center.
                myLineRenderer.positionCount = 2;
                myLineRenderer.SetPosition(0, transform.position);
                myLineRenderer.SetPosition(1, centerTransform.position);
            }
        }
        else
        {
            if (myLineRenderer)
            {
                myLineRenderer.positionCount = 0;
            }
        }

    }

    /// <summary>
    /// Counts each active timer down by the step time and runs its end action once, on the step
    /// where it crosses zero. A timer already at zero or below is skipped, so the end action
    /// doesn't repeat.
    /// </summary>
    private void CheckPowerUps()
    {
        if (remainingLaserTime > 0)
        {
            remainingLaserTime -= Time.deltaTime;
            if (remainingLaserTime <= 0)
            {
                myLaser.DisableLaser();
            }
        }

        if (remainingQuickCircleTime > 0)
        {
            remainingQuickCircleTime -= Time.deltaTime;
            // Invulnerability is reasserted every step while either the quick circle or the size
            // upgrade runs, so when one ends and clears the flag, the other sets it again on the
            // same or the next step.
            isInvulnerable = true;
            if (remainingQuickCircleTime <= 0)
            {
                isInvulnerable = false;
            }
        }

        if (remainingSizeUpgradeTime > 0)
        {
            sizeUpgradeIndicator.SetActive(true);
            remainingSizeUpgradeTime -= Time.deltaTime;
            isInvulnerable = true;

            // In the last second of the size upgrade the indicator's Animator gets isFading, which
            // SetSizeUpgradeTime clears again on renewal.
            if (remainingSizeUpgradeTime <= 1)
            {
                sizeUpgradeIndicator.GetComponent<Animator>().SetBool("isFading", true);
            }

            if (remainingSizeUpgradeTime <= 0)
            {
                sizeUpgradeIndicator.SetActive(false);
                isInvulnerable = false;
            }
        }

        if (remainingFasterMovementTime > 0)
        {
            fasterMovementIndicator.SetActive(true);
            remainingFasterMovementTime -= Time.deltaTime;

            if (remainingFasterMovementTime <= 0)
            {
                fasterMovementIndicator.SetActive(false);
            }
        }

        // Mega jump has no end action; Jump only checks whether this is still positive.
        if (remainingMegaJumpTime > 0)
        {
            remainingMegaJumpTime -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Keeps motion purely radial. The velocity is snapped onto the line through the center,
    /// pointing inward if it was within 70 degrees of the inward direction and outward otherwise. A
    /// pull of gravityScale toward the center is then added.
    /// </summary>
    private void MoveUpAndDown()
    {
        Vector3 gravityDir = centerTransform.position - transform.position;

        bool shouldMoveTowardsCenter = false;
        if (Mathf.Abs(Vector2.Angle(gravityDir, myBody.velocity)) < 70f)
        {
            shouldMoveTowardsCenter = true;
        }

        float velocityMagnitude = myBody.velocity.magnitude;

        if (shouldMoveTowardsCenter)
        {
            // Inward motion gains 1.5 percent speed per physics step, so a fall speeds up on top
            // of the added pull; outward motion keeps its magnitude and is slowed only by that
            // pull.
            myBody.velocity = gravityDir.normalized * velocityMagnitude * 1.015f;
        }
        else
        {
            myBody.velocity = -gravityDir.normalized * velocityMagnitude;
        }

        myBody.AddForce(gravityDir.normalized * gravityScale);
    }

    /// <summary>
    /// Pushes the player away from the center with an impulse of jumpForce, or 1.4 times that
    /// during mega jump; for example, 20 becomes 28.
    /// </summary>
    public void Jump()
    {
        // Here the direction points outward from the center, the opposite of MoveUpAndDown.
        Vector3 gravityDir = transform.position - centerTransform.position;

        bool shouldJumpTowardsCenter = false;
        // Moving within 70 degrees of straight inward counts as falling. The velocity is then
        // cleared first, so the jump starts fresh instead of only cancelling the fall.
        if (Mathf.Abs(Vector2.Angle(-gravityDir, myBody.velocity)) < 70f)
        {
            shouldJumpTowardsCenter = true;
        }

        float jumpStrengh = jumpForce;
        if (remainingMegaJumpTime > 0)
        {
            Debug.Log("MegaJump");
            jumpStrengh *= 1.4f;
        }

        Vector3 newSpeed = myBody.velocity;

        if (shouldJumpTowardsCenter)
        {
            // reset velocity
            newSpeed = new Vector3(0, 0);
            myBody.velocity = newSpeed;

            myBody.AddForce(gravityDir.normalized * jumpStrengh, ForceMode2D.Impulse);
        }
        else
        {
            // When the player is already moving outward, the impulse adds to the current speed and
            // the result is capped at 1.25 times the jump strength; with 20, that cap is 25.
            myBody.AddForce(gravityDir.normalized * jumpStrengh, ForceMode2D.Impulse);
            // limit it
            if (myBody.velocity.magnitude > jumpStrengh * 1.25f)
            {
                myBody.velocity = myBody.velocity.normalized * jumpStrengh * 1.25f;
            }
        }

        // The camera shakes on a jump only when exactly one player is in the game.
        if (PlayerCountManager.Instance.GetTotalPlayerCount() == 1)
        {
            EZCameraShake.CameraShaker.Instance.ShakeOnce(4f, 4f, 0.01f, 0.3f);
        }

        myAudio.PlayOneShot(jumpSound);
    }

    /// <summary>
    /// Eases currentSpeed toward its target with Lerp, using the accumulating speedT, so the speed
    /// reaches the target once speedT hits 1. Example: accelerationTime 0.5 with a 0.02-second
    /// physics step adds 0.04 per step and reaches forwardSpeed after 25 steps. Braking with
    /// breakingTime 0.1 adds 0.2 per step and stops in 5.
    /// </summary>
    public void MoveForward()
    {
        if (isMovingForward)
        {
            speedT += (Time.deltaTime / accelerationTime);
            if (remainingFasterMovementTime <= 0)
            {
                currentSpeed = Mathf.Lerp(currentSpeed, forwardSpeed, speedT);
            }
            else
            {
                currentSpeed = Mathf.Lerp(currentSpeed, forwardSpeed * 1.4f, speedT);
            }
        }
        else
        {
            speedT += (Time.deltaTime / breakingTime);
            currentSpeed = Mathf.Lerp(currentSpeed, 0, speedT);
        }

        // Quick circle overrides the eased speed with 150 degrees per second, or 195 with faster
        // movement. speedT is pinned to 1, so after the circle ends the speed snaps to its normal
        // target unless SetMovingForward resets it.
        if (remainingQuickCircleTime > 0)
        {
            currentSpeed = 150;
            speedT = 1;

            if (remainingFasterMovementTime > 0)
            {
                currentSpeed *= 1.3f;
            }

        }

        // Rotating around the negative z axis at the center moves the player along its circle,
        // with currentSpeed in degrees per second.
        transform.RotateAround(centerTransform.position, new Vector3(0, 0, -1), currentSpeed * Time.deltaTime);
    }

    public void SetMovingForward(bool shouldMove)
    {
        // Only a change of state restarts the easing; repeated calls with the same value leave
        // speedT running.
        if (isMovingForward != shouldMove)
        {
            speedT = 0;

        }
        isMovingForward = shouldMove;


    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Touching the center bounces the player outward.
        if (collision.gameObject.CompareTag("Center"))
        {
            Jump();
        }

        if (collision.gameObject.CompareTag("Player"))
        {
            float myHeight = Vector2.Distance(centerTransform.position, transform.position);
            float otherHeight = Vector2.Distance(centerTransform.position, collision.gameObject.transform.position);

            PlayerMovement otherPlayer = collision.gameObject.GetComponent<PlayerMovement>();

            // This player kills the other when it is more than 0.2 units farther from the center
            // and the other is vulnerable, or when this player is invulnerable and the other
            // isn't. Example: heights 10 and 9.7 give 10 > 9.9, so this player wins and bounces
            // off with Jump.
            if ((myHeight > otherHeight + 0.2f && !otherPlayer.isInvulnerable) || (isInvulnerable && !otherPlayer.isInvulnerable))
            {
                Debug.Log("i (" + gameObject.name + ") am higher, kill other");
                otherPlayer.KillPlayerTemporarly(playerID);

                Jump();
            }

        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The touched jumper or enemy is told which player hit it, with true passed in every case
        // in this class; PlayerWeapon passes false for enemies it hits.
        if (collision.CompareTag("Jumper"))
        {
            Jump();
            ActivateCollidedJumperOrEnemy(collision.GetComponent<JumperAndEnemyScript>());
        }
        if (collision.gameObject.CompareTag("Enemy"))
        {
            // A vulnerable player dies with killer ID -1, so no one scores. An invulnerable one
            // activates the enemy and bounces off it.
            if (!isInvulnerable)
            {
                KillPlayerTemporarly(-1);
                ActivateCollidedJumperOrEnemy(collision.GetComponent<JumperAndEnemyScript>());

                Debug.Log("i (" + gameObject.name + ") died by enemy");
            }
            else
            {
                ActivateCollidedJumperOrEnemy(collision.GetComponent<JumperAndEnemyScript>());
                Jump();
            }


        }
        // DeathEnemy kills regardless of invulnerability.
        if (collision.gameObject.CompareTag("DeathEnemy"))
        {
            KillPlayerTemporarly(-1);
        }

    }

    private void ActivateCollidedJumperOrEnemy(JumperAndEnemyScript je)
    {
        // Requires a JumperAndEnemyScript on the touched collider.
        je.ActivateJumperOrEnemy(true, playerID);
    }

    public void SetLaserTime(float t)
    {
        // Each Set...Time call replaces the remaining duration rather than adding to it. The laser
        // is switched on here and switched off by CheckPowerUps or by death.
        remainingLaserTime = t;
        myLaser.EnableLaser();
    }

    public void SetFastCircleTime(float t)
    {
        remainingQuickCircleTime = t;
    }

    public void SetSizeUpgradeTime(float t)
    {
        remainingSizeUpgradeTime = t;
        // Clears the fade flag so a renewed size upgrade shows the indicator unfaded.
        sizeUpgradeIndicator.GetComponent<Animator>().SetBool("isFading", false);
    }

    public void SetFasterMovementTime(float t)
    {
        remainingFasterMovementTime = t;
    }

    public void SetMegaJumpTime(float t)
    {
        remainingMegaJumpTime = t;
    }

    public void SetPlayerPositionCloseToCenter()
    {
        // Moves the player to 13 units from the center along its current direction from it. A
        // player exactly at the center gets a zero direction from Normalize and lands on the
        // center.
        Vector3 inverse = transform.position - centerTransform.position;
        inverse.Normalize();

        transform.position = centerTransform.position + inverse * 13f;
    }

    /// <summary>
    /// killerPlayerID is the scoring player, or -1 for deaths by enemies, which award no points.
    /// More than one player without last man standing respawns the player, more than one with it
    /// removes the player for good, and one player ends the game.
    /// </summary>
    public void KillPlayerTemporarly(int killerPlayerID)
    {
        if (PlayerCountManager.Instance.GetTotalPlayerCount() > 1 && !PlayerCountManager.Instance.isLastManStanding)
        {


            StartCoroutine(KillPlayer());

            // create score
            int score = 0;
            if (killerPlayerID >= 0)
            {
                // Points are scoreValue times the killer's multiplier, for example 20 × 3 = 60.
                // The same number is shown on the death particles in the killer's color.
                score = scoreValue * ScoreManager.Instance.GetPlayerMultiplier(killerPlayerID);
                ScoreManager.Instance.IncreasePlayerScore(score, killerPlayerID);
            }

            // create particles

            if (deathParticles)
            {
                GameObject go = Instantiate(deathParticles, transform.position, Quaternion.identity);
                if (killerPlayerID >= 0)
                {
                    go.GetComponentInChildren<PlayerTextColor>().playerID = killerPlayerID;
                    go.GetComponentInChildren<TextMeshPro>().text = score.ToString();
                }
            }
        }
        else if (PlayerCountManager.Instance.GetTotalPlayerCount() > 1 && PlayerCountManager.Instance.isLastManStanding)
        {

            // A last-man-standing death deactivates the player instead of respawning it.
            isPermaDead = true;
            gameObject.SetActive(false);
            // create score
            int score = 0;
            if (killerPlayerID >= 0)
            {
                score = scoreValue * ScoreManager.Instance.GetPlayerMultiplier(killerPlayerID);
                ScoreManager.Instance.IncreasePlayerScore(score, killerPlayerID);
            }

            // create particles

            if (deathParticles)
            {
                GameObject go = Instantiate(deathParticles, transform.position, Quaternion.identity);
                if (killerPlayerID >= 0)
                {
                    go.GetComponentInChildren<PlayerTextColor>().playerID = killerPlayerID;
                    go.GetComponentInChildren<TextMeshPro>().text = score.ToString();
                }
            }

            // Checked after this player is marked, so the round ends as soon as at most one player
            // remains.
            if (OneOrFewerPlayersAlive())
            {
                // last man standing is over, proceed to end
                GameManager.Instance.EndGame();
            }

        }
        else
        {
            // With one player, any death ends the game, and the particles show no score.
            GameManager.Instance.EndGame();

            if (deathParticles)
            {
                GameObject go = Instantiate(deathParticles, transform.position, Quaternion.identity);
                go.GetComponentInChildren<TextMeshPro>().text = string.Empty;
            }

        }

        // The death sound plays in every branch.
        myAudio.PlayOneShot(deathSound);

    }

    private bool OneOrFewerPlayersAlive()
    {
        int aliveCount = 0;
        // FindObjectsOfType returns only active objects, so deactivated players are left out even
        // before their isPermaDead flag is checked.
        PlayerMovement[] playermovements = FindObjectsOfType<PlayerMovement>();

        for (int i = 0; i < playermovements.Length; i++)
        {
            if (!playermovements[i].isPermaDead)
            {
                aliveCount++;
            }
        }

        if (aliveCount <= 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Respawn sequence: the player is hidden and taken out of physics, then moved back to the
    /// start radius after the frame ends. After 4 seconds it is shown again with 3 seconds of
    /// size-upgrade invulnerability. Half a second later it gets physics, collision and control
    /// back, with zero velocity.
    /// </summary>
    private IEnumerator KillPlayer()
    {

        // disable ability to move, jump, circle, shoot

        EZCameraShake.CameraShaker.Instance.ShakeOnce(5f, 5f, 0.05f, 1f);
        // Clearing the timers ends active power-ups without running their end actions in
        // CheckPowerUps, so the laser and indicators are turned off here directly.
        remainingLaserTime = 0;
        remainingQuickCircleTime = 0;
        remainingSizeUpgradeTime = 0;
        remainingFasterMovementTime = 0;
        myLaser.DisableLaser();
        sizeUpgradeIndicator.SetActive(false);
        fasterMovementIndicator.SetActive(false);
        canMove = false;
        GetComponent<Collider2D>().enabled = false;
        GetComponentInChildren<SpriteRenderer>().enabled = false;
        myBody.simulated = false;

        yield return new WaitForEndOfFrame();
        SetPlayerPositionCloseToCenter();

        yield return new WaitForSeconds(4f);

        GetComponentInChildren<SpriteRenderer>().enabled = true;

        // The 3-second size timer makes CheckPowerUps show the indicator and keep the player
        // invulnerable right after it reappears.
        remainingSizeUpgradeTime = 3f;
        isInvulnerable = true;

        yield return new WaitForSeconds(0.5f);
        GetComponent<Collider2D>().enabled = true;
        myBody.simulated = true;
        myBody.velocity = new Vector2(0, 0);

        // re-enable
        canMove = true;


    }

    /// <summary>
    /// Freezes the player like the first half of KillPlayer, but with velocity cleared, no camera
    /// shake and no respawn.
    /// </summary>
    public void StopPlayer()
    {
        remainingLaserTime = 0;
        remainingQuickCircleTime = 0;
        remainingSizeUpgradeTime = 0;
        remainingFasterMovementTime = 0;
        myLaser.DisableLaser();
        sizeUpgradeIndicator.SetActive(false);
        fasterMovementIndicator.SetActive(false);
        canMove = false;
        GetComponent<Collider2D>().enabled = false;
        myBody.velocity = new Vector2(0, 0);
        myBody.simulated = false;
        GetComponentInChildren<SpriteRenderer>().enabled = false;
    }

    public float GetVelocity()
    {
        return myBody.velocity.magnitude;
    }

    public float GetPlayerHeight()
    {
        // Distance from the center, the same measure the player-contact check in
        // OnCollisionEnter2D compares.
        float new2DHeight = Vector3.Magnitude(transform.position - centerTransform.position);
        return new2DHeight;
    }


}
