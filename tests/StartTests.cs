/*
 * Plays the real main menu the way a user would: one more player, four bots and the level button.
 * Then it checks that Level1 loads with four PlayerMovement objects and that a short round reaches
 * the end screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : EngineTest
{
    [Fact]
    public void Start_MenuChoicesReachLevel1AndTheRoundEnds()
    {
        Load("MainMenu");
        Engine.Run(1.2f);
        Tap(Find<PlayerSelection>().increaseButton);
        Find<BotSelection>().mySlider.value = 4;
        Tap(Find<LevelSelectionButton>().GetComponent<UnityEngine.UI.Button>());
        Engine.Frame();

        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(4, Object.FindObjectsOfType<PlayerMovement>().Length);
        // A target score of 3 lets the round end within thirty seconds.
        GameManager.Instance.multiplayerTargetScore = 3;
        Input.Click();
        Engine.Run(30);
        System.Console.WriteLine("T " + Time.time + " scores " + string.Join(",", ScoreManager.Instance.playerScores));
        Assert.True(GameManager.Instance.endScreen.activeSelf);
    }
}
