// The start: does Unity's part on the stand-in engine. It loads MainMenu, makes the choices a user
// would, plays a round of Level1 and prints the scores and the winner.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static void Tap(Selectable target)
    {
        Input.Click();
        ((IPointerClickHandler)target).OnPointerClick(new PointerEventData(null));
        Engine.Frame();
    }

    public static int Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Run(1.5f);

        PlayerSelection selection = UnityEngine.Object.FindObjectOfType<PlayerSelection>();
        while (selection.playerCount != 2) Tap(selection.playerCount < 2 ? selection.increaseButton : selection.decreaseButton);
        BotSelection bots = UnityEngine.Object.FindObjectOfType<BotSelection>();
        if (!bots.myToggle.isOn) Tap(bots.myToggle);
        bots.mySlider.value = 4;
        SetLastManStandingButton[] modes = UnityEngine.Object.FindObjectsOfType<SetLastManStandingButton>();
        Tap(Array.Find(modes, mode => !mode.isLastManStanding).GetComponent<Button>());
        Tap(UnityEngine.Object.FindObjectOfType<LevelSelectionButton>().GetComponent<Button>());
        Engine.Frame();
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name + ", cars: " + PlayerCountManager.Instance.GetTotalPlayerCount());

        GameObject endScreen = GameManager.Instance.endScreen;
        PlayerControlButton firstButton = Array.Find(UnityEngine.Object.FindObjectsOfType<PlayerControlButton>(), b => b.playerID == 0);
        var touch = new PointerEventData(null);
        for (int press = 0; !endScreen.activeSelf && Time.time < 600; press++)
        {
            if (press < 6) Input.Click();
            if (press % 2 == 0 && press < 6) firstButton.OnPointerDown(touch);
            else firstButton.OnPointerUp(touch);
            for (int i = 0; i < 90 && !endScreen.activeSelf; i++) Engine.Frame();
        }

        Console.WriteLine(endScreen.activeSelf ? "Round over after " + Time.time.ToString("F1") + " s" : "Ten minutes of game time passed");
        for (int i = 0; i < ScoreManager.Instance.playerScores.Length; i++)
            Console.WriteLine("Player " + (i + 1) + ": " + ScoreManager.Instance.GetPlayerScore(i));
        Console.WriteLine("Winner: Player " + (ScoreManager.Instance.GetPlayerIDByRank(0) + 1));
        new GameObject("Quit").AddComponent<QuitApplication>().QuitApp();
        return 0;
    }
}
