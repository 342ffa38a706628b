/*
 * Tests a round's core play: driving with the control buttons, fights between cars, knock-out
 * scoring with multipliers, the end of a round in each mode, and jumpers, enemies and death lines.
 * A fight is staged by Meet, which puts two cars on one ray and then apart; the car at the larger
 * distance wins when the gap is large enough. Scores are read from ScoreManager and the end of a
 * round from the end screen's active flag.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class RoundTests : EngineTest
{
    static bool Ended => GameManager.Instance.endScreen.activeSelf;

    /// <summary>Two cars meet on one ray at the given distances, then are put apart.</summary>
    static void Meet(PlayerMovement[] cars, float r0, float r1)
    {
        Place(cars[0], r0);
        Place(cars[1], r1);
        Engine.Run(0.05f);
        // Opposite sides at 13 keep the cars apart while results are checked.
        Place(cars[0], 13, 0);
        Place(cars[1], 13, 180);
        Engine.Run(0.05f);
    }

    /// <summary>
    /// Holding the single-player button turns the car by more than 5 degrees in a second. Releasing
    /// it, or moving the pointer off it, lets the angle settle within 0.3 s and then hold, to one
    /// decimal, over the next 0.5 s. Over 240 frames the car comes nearer than 3.2 to the centre at
    /// least once and ends above 6.
    /// </summary>
    [Fact]
    public void Driving_HeldButtonCirclesLetGoBrakesAndTheCarJumpsOffTheCenter()
    {
        PlayerMovement[] cars = StartRound(1);
        PlayerControlButton[] buttons = Object.FindObjectsOfType<PlayerControlButton>();
        PlayerControlButton button = Array.Find(buttons, b => b.isSinglePlayerButton);
        // In a one-car round player 0 has only the single-player button, tinted in player 0's red,
        // and player 3's button image is hidden.
        Assert.Equal(Color.red, button.GetComponent<Image>().color);
        Assert.True(button.GetComponent<Button>().interactable);
        Assert.DoesNotContain(buttons, b => b.playerID == 0 && !b.isSinglePlayerButton);
        Assert.False(Array.Find(buttons, b => b.playerID == 3).GetComponent<Image>().enabled);

        float start = Angle(cars[0]);
        button.OnPointerDown(null);
        Engine.Run(1);
        Assert.True(start - Angle(cars[0]) > 5);
        button.OnPointerUp(null);
        Engine.Run(0.3f);
        float braked = Angle(cars[0]);
        Engine.Run(0.5f);
        Assert.Equal(braked, Angle(cars[0]), 1);
        button.OnPointerDown(null);
        Engine.Run(0.5f);
        button.OnPointerExit(null);
        Engine.Run(0.3f);
        braked = Angle(cars[0]);
        Engine.Run(0.5f);
        Assert.Equal(braked, Angle(cars[0]), 1);

        float nearest = 13;
        for (int i = 0; i < 240; i++, Engine.Frame()) nearest = Math.Min(nearest, cars[0].GetPlayerHeight());
        Assert.True(nearest < 3.2f);
        Assert.True(cars[0].GetPlayerHeight() > 6);
    }

    /// <summary>
    /// Car 0 at 6.5 knocks out car 1 at 6 for 20 points, shown on player 0's score text and on the
    /// PlayerTextColor death text in red.
    /// </summary>
    [Fact]
    public void Fights_TheHigherCarKnocksOutScoresAndTheOtherComesBackProtected()
    {
        PlayerMovement[] cars = StartRound(2);
        Meet(cars, 6.5f, 6);
        Assert.True(KnockedOut(cars[1]));
        Assert.Equal(20, ScoreManager.Instance.GetPlayerScore(0));
        ScoreText text = Array.Find(Object.FindObjectsOfType<ScoreText>(), t => t.playerID == 0);
        Assert.Equal("20", text.GetComponent<TextMeshProUGUI>().text);
        TextMeshPro deathText = Find<PlayerTextColor>().GetComponent<TextMeshPro>();
        Assert.Equal("20", deathText.text);
        Assert.Equal(Color.red, deathText.color);

        // By 4.6 s car 1 is back and invulnerable.
        Engine.Run(4.6f);
        Assert.False(KnockedOut(cars[1]));
        Assert.True(cars[1].isInvulnerable);

        // Player 1's colour is blue; PlayerSpriteColor, on a child of car 1, takes that colour
        // with its own alpha of 0.5.
        TextMeshProUGUI uiText = Add<TextMeshProUGUI>();
        uiText.gameObject.AddComponent<PlayerUITextColor>().playerID = 1;
        PlayerSpriteColor sprite = Add<PlayerSpriteColor>("Sprite", cars[1].transform);
        sprite.alphaValue = 0.5f;
        sprite.gameObject.AddComponent<SpriteRenderer>();
        Engine.Frame();
        Assert.Equal(Color.blue, uiText.color);
        Assert.Equal(new Color(0, 0, 1, 0.5f), sprite.GetComponent<SpriteRenderer>().color);
    }

    /// <summary>
    /// Multipliers start at 1, so adding 2 for player 1 makes 3. A gap of 0.15 knocks out neither
    /// car. With car 1 invulnerable, 6.5 against 6 reverses: car 0 is knocked out and car 1 scores
    /// 20 × 3 = 60. After eight seconds, with invulnerability cleared, car 0 wins 20 at its
    /// multiplier of 1.
    /// </summary>
    [Fact]
    public void KnockOut_NeedsMoreThanPointTwoOrInvulnerabilityAndScoresTimesTheMultiplier()
    {
        PlayerMovement[] cars = StartRound(2);
        ScoreManager.Instance.IncreaseScoreMultiplier(2, 1);
        Meet(cars, 6.15f, 6);
        Assert.False(KnockedOut(cars[0]) || KnockedOut(cars[1]));

        // The invulnerable car is safe from above and knocks out from below.
        cars[1].isInvulnerable = true;
        Meet(cars, 6.5f, 6);
        Assert.True(KnockedOut(cars[0]));
        Assert.False(KnockedOut(cars[1]));
        Assert.Equal(60, ScoreManager.Instance.GetPlayerScore(1));

        Engine.Run(8);
        cars[1].isInvulnerable = false;
        Meet(cars, 6.5f, 6);
        Assert.True(KnockedOut(cars[1]));
        Assert.Equal(20, ScoreManager.Instance.GetPlayerScore(0));
    }

    /// <summary>
    /// Ranks go by descending score: 9, 5, 2 give ids 1, 0, 2, and a rank past the last car gives
    /// -1. IncreaseScoreMultiplier takes the amount first and the player second, so adding 1 for
    /// player 2 lifts 1 to 2.
    /// </summary>
    [Fact]
    public void ScoreManager_RanksByScoreAndCountsMultipliers()
    {
        StartRound(3);
        ScoreManager scores = ScoreManager.Instance;
        scores.IncreasePlayerScore(5, 0);
        scores.IncreasePlayerScore(9, 1);
        scores.IncreasePlayerScore(2, 2);
        Assert.Equal(1, scores.GetPlayerIDByRank(0));
        Assert.Equal(0, scores.GetPlayerIDByRank(1));
        Assert.Equal(2, scores.GetPlayerIDByRank(2));
        Assert.Equal(-1, scores.GetPlayerIDByRank(3));
        Assert.Equal(1, scores.GetPlayerMultiplier(2));
        scores.IncreaseScoreMultiplier(1, 2);
        Assert.Equal(2, scores.GetPlayerMultiplier(2));
    }

    /// <summary>
    /// A single-player round ends when the car meets a DeathEnemy: its sprite hides, the end and
    /// high score texts both show 8, and the Highscore pref rises from 5 to 8.
    /// </summary>
    [Fact]
    public void RoundEnd_StopsTheCarsForGoodAndShowsTheScores()
    {
        PlayerPrefs.SetInt("Highscore", 5);
        PlayerMovement[] cars = StartRound(1);
        ScoreManager.Instance.IncreasePlayerScore(8, 0);
        Thing("DeathEnemy", cars[0].transform.position);
        Engine.Run(0.05f);

        Assert.True(Ended);
        Assert.False(cars[0].GetComponent<SpriteRenderer>().enabled);
        SingleplayerScoreTexts texts = Find<SingleplayerScoreTexts>();
        Assert.Equal("8", texts.endScoreTextMesh.text);
        Assert.Equal("8", texts.highScoreTextMesh.text);
        Assert.Equal(8, PlayerPrefs.GetInt("Highscore"));

        // A score race that ends on a knock-out: the knocked-out car doesn't come back either.
        cars = StartRound(2);
        // With a target of 20, one knock-out worth 20 ends the race.
        GameManager.Instance.multiplayerTargetScore = 20;
        Meet(cars, 6.5f, 6);
        Assert.True(Ended);
        Engine.Run(10);
        // After ten seconds both cars, winner included, are knocked out with hidden sprites.
        Assert.True(Array.TrueForAll(cars, car => KnockedOut(car) && !car.GetComponent<SpriteRenderer>().enabled));
    }

    /// <summary>
    /// Reaching the target exactly ends the race: 39 of 40 does not, 40 does. A second EndGame
    /// leaves AdsCounter unchanged, so the end is counted once. In last man standing the round ends
    /// when two of three cars are out, and the survivor is then knocked out too. A single-player
    /// score of 3 below the stored 5 leaves Highscore at 5.
    /// </summary>
    [Fact]
    public void RoundEnd_ScoreRaceAtTargetLastManAtOneCarLowerScoreKeepsHighscoreOnce()
    {
        StartRound(2);
        GameManager.Instance.multiplayerTargetScore = 40;
        ScoreManager.Instance.IncreasePlayerScore(39, 0);
        Assert.False(Ended);
        ScoreManager.Instance.IncreasePlayerScore(1, 0);
        Assert.True(Ended);
        int counted = PlayerPrefs.GetInt("AdsCounter");
        GameManager.Instance.EndGame();
        Assert.Equal(counted, PlayerPrefs.GetInt("AdsCounter"));

        PlayerMovement[] cars = StartRound(3, 0, true);
        cars[1].KillPlayerTemporarly(0);
        Assert.False(Ended);
        cars[2].KillPlayerTemporarly(0);
        Assert.True(Ended);
        Assert.True(KnockedOut(cars[0]));

        PlayerPrefs.SetInt("Highscore", 5);
        cars = StartRound(1);
        ScoreManager.Instance.IncreasePlayerScore(3, 0);
        Assert.False(Ended);
        cars[0].KillPlayerTemporarly(-1);
        Assert.True(Ended);
        Assert.Equal(5, PlayerPrefs.GetInt("Highscore"));
    }

    /// <summary>
    /// CircleFillSpawner holds 3 children within 1 to 6 units of itself. CircularSpawner places 7
    /// around its centre at steps of 360/7 degrees; the last sits at 360 - 360/7 ≈ 308.57, which
    /// Atan2 reports as about -51.43, hence the added 360.
    /// </summary>
    [Fact]
    public void JumpersAndEnemies_SpawnersFillACarBouncesScoresAndDies()
    {
        PlayerMovement[] cars = StartRound(2);
        GameObject jumper = Engine.Prefab("Jumper");
        jumper.tag = "Jumper";
        jumper.AddComponent<CircleCollider2D>().isTrigger = true;
        jumper.AddComponent<JumperAndEnemyScript>();
        CircleFillSpawner fill = Add<CircleFillSpawner>();
        fill.spawnablePrefab = jumper;
        fill.transform.position = new Vector3(50, 0, 0);
        fill.maxObjectCount = 3;
        fill.maxSpawnTimer = 2;
        CircularSpawner wave = Add<CircularSpawner>();
        wave.spawnablePrefab = jumper;
        wave.objectCount = 7;
        wave.distanceFromCenter = 40;
        wave.randomAngle = wave.keepSpawningWaves = false;
        Engine.Run(5);
        Assert.Equal(3, fill.transform.childCount);
        float distance = Vector3.Distance(fill.transform.GetChild(2).position, fill.transform.position);
        Assert.InRange(distance, 1, 6);
        Assert.Equal(7, wave.transform.childCount);
        Vector3 last = wave.transform.GetChild(6).position;
        Assert.Equal(360 - 360f / 7, Mathf.Rad2Deg * (float)Math.Atan2(last.y, last.x) + 360, 2);

        GameObject touched = Thing("Jumper", new Vector3(0, 8, 0));
        touched.AddComponent<JumperAndEnemyScript>();
        Place(cars[0], 8);
        Engine.Run(0.05f);
        // Touching a jumper bounces the car upward faster than 15, scores 1 and destroys the
        // jumper.
        Assert.True(cars[0].GetComponent<Rigidbody2D>().velocity.y > 15);
        Assert.Equal(1, ScoreManager.Instance.GetPlayerScore(0));
        Assert.False(touched);

        // An invulnerable car touching an Enemy is neither knocked out nor scored, a DeathEnemy
        // knocks it out anyway, and a plain Enemy knocks out a car without protection.
        cars[1].isInvulnerable = true;
        Thing("Enemy", new Vector3(0, -8, 0)).AddComponent<JumperAndEnemyScript>();
        Place(cars[1], 8, -90);
        Engine.Run(0.05f);
        Assert.False(KnockedOut(cars[1]));
        Assert.Equal(0, ScoreManager.Instance.GetPlayerScore(1));
        Thing("DeathEnemy", new Vector3(-8, 0, 0));
        Place(cars[1], 8, 180);
        Engine.Run(0.05f);
        Assert.True(KnockedOut(cars[1]));
        Thing("Enemy", new Vector3(8, 0, 0)).AddComponent<JumperAndEnemyScript>();
        Place(cars[0], 8, 0);
        Engine.Run(0.05f);
        Assert.True(KnockedOut(cars[0]));

        // DeathLine destroys a 2D body falling onto it and, on a 3D trigger, a body falling under
        // CustomGravity3D.
        GameObject line = Thing("Untagged", new Vector3(30, 0, 0));
        line.AddComponent<DeathLine>();
        Rigidbody2D falling = Thing("Untagged", new Vector3(30, 1, 0), false).AddComponent<Rigidbody2D>();
        BoxCollider line3D = Add<BoxCollider>();
        line3D.isTrigger = true;
        line3D.gameObject.AddComponent<DeathLine>();
        Rigidbody body3D = Add<SphereCollider>().gameObject.AddComponent<Rigidbody>();
        body3D.transform.position = new Vector3(0, 3, 0);
        body3D.gameObject.AddComponent<CustomGravity3D>();
        Engine.Run(1);
        Assert.False(falling);
        Assert.False(body3D);
    }

    /// <summary>
    /// Player 0's multiplier becomes 2, so a touched jumper worth 3 gives 6. The first argument of
    /// ActivateJumperOrEnemy marks a touch: a shot enemy (false) scores 3 for player 1 at
    /// multiplier 1, while a touched enemy scores nothing. All three are destroyed after one frame.
    /// </summary>
    [Fact]
    public void JumperAndEnemyScript_ScoresTouchedJumpersAndShotEnemiesNotTouchedEnemies()
    {
        StartRound(2);
        ScoreManager.Instance.IncreaseScoreMultiplier(1, 0);
        JumperAndEnemyScript Make(string tag)
        {
            JumperAndEnemyScript thing = Add<JumperAndEnemyScript>(tag);
            thing.tag = tag;
            thing.scoreValue = 3;
            return thing;
        }
        JumperAndEnemyScript jumper = Make("Jumper"), shot = Make("Enemy"), touched = Make("Enemy");
        jumper.ActivateJumperOrEnemy(true, 0);
        Assert.Equal(6, ScoreManager.Instance.GetPlayerScore(0));
        shot.ActivateJumperOrEnemy(false, 1);
        Assert.Equal(3, ScoreManager.Instance.GetPlayerScore(1));
        touched.ActivateJumperOrEnemy(true, 1);
        Assert.Equal(3, ScoreManager.Instance.GetPlayerScore(1));
        Engine.Frame();
        Assert.False(jumper || shot || touched);
    }
}
