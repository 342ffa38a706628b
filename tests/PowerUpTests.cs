/*
 * Tests the timed power-ups of a car, the player-owned weapon, the score multiplier line and the
 * camera components. Each power-up is started with its Set...Time call, checked while active and
 * checked again once its time has run out, so each engine step lands on a known side of the given
 * duration. Cars are placed with Place and judged by KnockedOut, Angle, GetVelocity and
 * ScoreManager scores.
 */
using System;
using TMPro;
using UnityEngine;
using Xunit;

public class PowerUpTests : EngineTest
{
    [Fact]
    public void PowerUps_LaserWeaponAndTimersRunOut()
    {
        PlayerMovement[] cars = StartRound(2);
        Place(cars[0], 13);
        Place(cars[1], 13, -90);
        cars[0].SetLaserTime(1);
        Engine.Frame();
        PlayerLaserLine laser = cars[0].GetComponentInChildren<PlayerLaserLine>();
        // One frame after SetLaserTime the line's second point is still zero.
        Assert.Equal(Vector3.zero, laser.GetComponent<LineRenderer>().GetPosition(1));

        GameObject enemy = Thing("Enemy", new Vector3(0, 9, 0), false);
        enemy.AddComponent<JumperAndEnemyScript>();
        GameObject projectile = Thing("Projectile", new Vector3(0, 10, 0), false);
        projectile.AddComponent<PlayerID>().playerID = 1;
        Place(cars[1], 7);
        // Within 0.05 s car 1, the enemy and car 1's projectile are all hit: car 1 is knocked out,
        // car 0 holds 21 points and both objects are destroyed.
        Engine.Run(0.05f);
        Assert.True(KnockedOut(cars[1]));
        Assert.Equal(21, ScoreManager.Instance.GetPlayerScore(0));
        Assert.False(enemy);
        Assert.False(projectile);
        Engine.Run(1);
        // Past the one-second laser time both the line and its collider are off.
        Assert.False(laser.GetComponent<LineRenderer>().enabled);
        Assert.False(laser.GetComponent<Collider2D>().enabled);

        // Fast circle makes the car invulnerable and turns it by more than 50 degrees in 0.4 s; by
        // 0.6 s the 0.5 s effect is over.
        cars[0].SetFastCircleTime(0.5f);
        float start = Angle(cars[0]);
        Engine.Run(0.4f);
        Assert.True(cars[0].isInvulnerable);
        Assert.True(start - Angle(cars[0]) > 50);
        Engine.Run(0.2f);
        Assert.False(cars[0].isInvulnerable);

        // The size upgrade also grants invulnerability. At 0.6 s faster movement is over while the
        // size indicator is already fading, and at 1.6 s the invulnerability and the indicator are
        // gone.
        cars[0].SetSizeUpgradeTime(1.5f);
        cars[0].SetFasterMovementTime(0.5f);
        Engine.Run(0.1f);
        Assert.True(cars[0].isInvulnerable && cars[0].sizeUpgradeIndicator.activeSelf && cars[0].fasterMovementIndicator.activeSelf);
        Engine.Run(0.5f);
        Assert.False(cars[0].fasterMovementIndicator.activeSelf);
        Assert.True(cars[0].sizeUpgradeIndicator.GetComponent<Animator>().GetBool("isFading"));
        Engine.Run(1);
        Assert.False(cars[0].isInvulnerable || cars[0].sizeUpgradeIndicator.activeSelf);

        cars[0].SetMegaJumpTime(1);
        Place(cars[0], 3, 0);
        Engine.Run(0.05f);
        // With mega jump the bounce velocity is 28; after its one-second time a bounce from the
        // same spot gives 20.
        Assert.Equal(28, cars[0].GetVelocity(), 0);
        Engine.Run(1);
        Place(cars[0], 3, 0);
        Engine.Run(0.05f);
        Assert.Equal(20, cars[0].GetVelocity(), 0);

        Engine.Run(5);
        // A projectile made at its owner's car passes the owner and knocks out another car.
        Place(cars[0], 20, 0);
        Place(cars[1], 20, 180);
        PlayerWeapon weapon = Add<PlayerWeapon>();
        weapon.gameObject.AddComponent<PlayerID>().playerID = 1;
        weapon.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
        weapon.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
        weapon.transform.position = cars[1].transform.position;
        Engine.Run(0.05f);
        Assert.False(KnockedOut(cars[1]));
        weapon.transform.position = cars[0].transform.position;
        Engine.Run(0.05f);
        Assert.True(KnockedOut(cars[0]));
        Assert.False(weapon);
    }

    /// <summary>
    /// The line belongs to player 0 through the default PlayerID. Its trigger edge stays off until
    /// its owner, not car 1, reaches the activator, and then the LineRenderer gets two points.
    /// Moving car 0 to (-15, 8), on the edge between x -20 and -10, raises player 0's multiplier
    /// from 1 to 2, shows it and turns the edge off again.
    /// </summary>
    [Fact]
    public void MultiplierLines_TheOwnersPassShowsTheLineAndCrossingItRaisesTheMultiplier()
    {
        PlayerMovement[] cars = StartRound(2);
        ScoreMultiplier line = Add<ScoreMultiplier>("MultiplierLine");
        line.gameObject.AddComponent<PlayerID>();
        line.gameObject.AddComponent<LineRenderer>();
        EdgeCollider2D edge = line.gameObject.AddComponent<EdgeCollider2D>();
        edge.isTrigger = true;
        edge.points = new[] { new Vector2(-20, 8), new Vector2(-10, 8) };
        line.point1 = Add<Transform>("Point1");
        line.point2 = Add<Transform>("Point2");
        line.multiplierTextPivot = Add<TextMeshPro>("Pivot").gameObject;
        line.multiplierTextPivot.AddComponent<Animator>();
        CircleCollider2D activator = Add<CircleCollider2D>("Activator", line.transform);
        activator.isTrigger = true;
        activator.transform.position = new Vector3(-15, -8, 0);
        activator.gameObject.AddComponent<ScoreMultiplierActivator>();
        Engine.Frame();
        Assert.False(edge.enabled);

        cars[1].transform.position = new Vector3(-15, -8, 0);
        Engine.Run(0.05f);
        Assert.False(edge.enabled);
        cars[0].transform.position = new Vector3(-15, -8, 0);
        Engine.Run(0.05f);
        Assert.True(edge.enabled);
        Assert.Equal(2, line.GetComponent<LineRenderer>().positionCount);

        cars[0].transform.position = new Vector3(-15, 8, 0);
        Engine.Run(0.05f);
        Assert.Equal(2, ScoreManager.Instance.GetPlayerMultiplier(0));
        Assert.Equal("2x multiplier", line.multiplierTextPivot.GetComponent<TextMeshPro>().text);
        Assert.False(edge.enabled);
    }

    /// <summary>
    /// AdjustCameraSize sets orthographicSize to 5.625 as soon as it is added, and the borders sit
    /// half a unit beyond the view: top at 5.625 + 0.5, left at -10 - 0.5.
    /// </summary>
    [Fact]
    public void Camera_SizeBordersFollowersAndShakes()
    {
        Camera camera = Add<Camera>("Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.gameObject.AddComponent<AdjustCameraSize>();
        Assert.Equal(5.625f, camera.orthographicSize, 3);

        BorderController borders = Add<BorderController>();
        borders.myCamera = camera;
        borders.topBorder = Add<BoxCollider2D>("Top").gameObject;
        borders.leftBorder = Add<BoxCollider2D>("Left").gameObject;
        GameObject target = Add<Transform>("Target").gameObject;
        target.tag = "Player";
        target.transform.position = new Vector3(10, 0, 0);
        FollowObject follower = Add<FollowObject>();
        FollowObjectAdvanced advanced = Add<FollowObjectAdvanced>();
        advanced.player = target;
        Engine.Run(1);
        Assert.Equal(5.625f + 0.5f, borders.topBorder.transform.position.y, 3);
        Assert.Equal(-10f - 0.5f, borders.leftBorder.transform.position.x, 3);
        // FollowObject is given no target yet ends between x 13 and 14, near the Player-tagged
        // object; FollowObjectAdvanced, given it directly, ends near (14, 4).
        Assert.InRange(follower.transform.position.x, 13, 14);
        Assert.InRange(follower.transform.position.y, 3.7f, 4);
        Near(new Vector3(14, 4, 0), advanced.transform.position);

        // One car in total: its jumps shake the camera; a knock-out shakes it in any round.
        PlayerMovement[] cars = StartRound(1);
        Transform cam = Camera.main.transform;
        Place(cars[0], 3);
        Engine.Run(0.1f);
        Assert.NotEqual(new Vector3(0, 0, -10), cam.position);
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(0, 0, -10), cam.position);
        cars = StartRound(2);
        cars[0].KillPlayerTemporarly(1);
        Engine.Run(0.2f);
        Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
    }
}
