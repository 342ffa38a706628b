/*
 * Exercises the main menu end to end: the player-count stepper, the bot toggle and slider, the
 * game-mode buttons, the control choice, the colour customisation and the level loaders. Each test
 * loads MainMenu, drives the UI through taps or direct calls, and asserts that three places agree:
 * the widgets, the PlayerPrefs keys and the PlayerCountManager, ControlSettingsManager or
 * ColorManager singletons. Several tests then start a round or load a level to check that the menu
 * choice takes effect there. Engine.Reset followed by Load acts as a fresh start, so a value that
 * survives it is a stored one.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    /// <summary>
    /// Returns the sprite of menu car i from PlayerSelection.menuPlayers; index 0 is the first
    /// player's car, so MenuCar(1) is the car that appears once the count reaches two.
    /// </summary>
    static SpriteRenderer MenuCar(int i) => Find<PlayerSelection>().menuPlayers[i].GetComponent<SpriteRenderer>();

    /// <summary>
    /// One step of the count updates three copies at once: the label, the PlayerCount pref and
    /// PlayerCountManager.playerCount. With 2 players cars 0 and 1 show and car 2 stays hidden, and
    /// at one the label switches to the singular "1 Player".
    /// </summary>
    [Fact]
    public void PlayerSelection_CountsSavesAndShowsMenuCars()
    {
        // Bots are forced off first so that only the player count decides which menu cars show;
        // the toggle tap further down turns them on.
        PlayerPrefs.SetInt("BotsEnabled", 0);
        Load("MainMenu");
        Engine.Run(1.1f);
        PlayerSelection selection = Find<PlayerSelection>();
        Tap(selection.increaseButton);

        Assert.Equal("2 Players", selection.playerTextMesh.text);
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerCount"));
        Assert.Equal(2, PlayerCountManager.Instance.playerCount);
        Assert.True(MenuCar(1).enabled);
        // Player cars keep their original palette colour; only cars past the count take the white
        // bot colour checked below.
        Assert.Equal(Scenes.OriginalColors[1], MenuCar(1).color);
        Assert.False(MenuCar(2).enabled);

        Tap(selection.decreaseButton);
        Assert.Equal("1 Player", selection.playerTextMesh.text);
        Assert.False(MenuCar(1).enabled);

        // Bots on: every menu car shows, the ones past the count in the bot colour.
        Tap(Find<BotSelection>().myToggle);
        Assert.True(MenuCar(5).enabled);
        Assert.Equal(Color.white, MenuCar(5).color);

        // The menu cars fall onto the jumper and bounce off it.
        Engine.Run(0.2f);
        Assert.True(MenuCar(0).GetComponent<Rigidbody2D>().velocity.y > 10);
    }

    /// <summary>
    /// A stored count above the maximum is cut to 10 on load, and each stepper button disables at
    /// its end of the range, so the tap on the disabled increase button leaves the label at 10
    /// Players.
    /// </summary>
    [Fact]
    public void PlayerSelection_StopsAtOneAndTenAndClampsASavedCount()
    {
        PlayerPrefs.SetInt("PlayerCount", 15);
        Load("MainMenu");
        PlayerSelection selection = Find<PlayerSelection>();
        Assert.Equal(10, selection.playerCount);
        Assert.False(selection.increaseButton.interactable);
        Tap(selection.increaseButton);
        Assert.Equal("10 Players", selection.playerTextMesh.text);

        // DecreasePlayers is called directly because a tap on a disabled button has no effect;
        // twelve calls from 10 would reach -2 without the floor, but the count stops at 1 and 1 is
        // what gets stored.
        for (int i = 0; i < 12; i++) selection.DecreasePlayers();
        Assert.Equal(1, selection.playerCount);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerCount"));
        Assert.False(selection.decreaseButton.interactable);
        Assert.True(selection.increaseButton.interactable);
    }

    /// <summary>
    /// Bots start enabled here: the first tap turns them off, writes 0 to BotsEnabled, clears
    /// PlayerCountManager.botEnabled and disables the slider. With bots back on, the slider value
    /// is the minimum car count, stored as BotCount and shown in the info text.
    /// </summary>
    [Fact]
    public void Bots_ToggleAndSliderAreSavedAndBotsDrive()
    {
        Load("MainMenu");
        BotSelection bots = Find<BotSelection>();
        Tap(bots.myToggle);
        Assert.Equal(0, PlayerPrefs.GetInt("BotsEnabled"));
        Assert.False(bots.mySlider.interactable);
        Assert.False(PlayerCountManager.Instance.botEnabled);

        Tap(bots.myToggle);
        bots.mySlider.value = 6;
        Assert.Equal(6, PlayerPrefs.GetInt("BotCount"));
        Assert.Equal("Min. number of cars: 6", bots.infoTextMesh.text);
        // The total follows the slider's minimum of 6 because the player count is below it; the
        // next test spells out the rule.
        Assert.Equal(6, PlayerCountManager.Instance.GetTotalPlayerCount());

        // The toggle-only variant counts a missing key as off.
        PlayerPrefs.DeleteAll();
        BotSelectionToggle toggleOnly = Add<BotSelectionToggle>();
        toggleOnly.myToggle = Add<Toggle>();
        // Wires the added toggle's change event to HandleToggleSwitch by hand, so the toggle and
        // the handler are linked as they would be in a scene.
        toggleOnly.myToggle.onValueChanged.AddListener(on => toggleOnly.HandleToggleSwitch());
        Engine.Run(1.1f);
        Assert.False(PlayerCountManager.Instance.botEnabled);
        Assert.False(toggleOnly.myToggle.isOn);

        // StartRound(1, 2) yields a second car with an enabled BotController; its angle must
        // differ, rounded to one decimal, after three seconds without any input.
        PlayerMovement[] cars = StartRound(1, 2);
        Assert.True(cars[1].GetComponent<BotController>().enabled);
        float start = Angle(cars[1]);
        Engine.Run(3);
        Assert.NotEqual(start, Angle(cars[1]), 1);
    }

    /// <summary>
    /// With bots on, GetTotalPlayerCount is the larger of playerCount and minPlayersBotFillCount: 2
    /// and 4 give 4, 6 and 4 give 6. With bots off the fill count is ignored, so 2 gives 2.
    /// </summary>
    [Fact]
    public void PlayerCountManager_CountsCarsWithAndWithoutBots()
    {
        Load("MainMenu");
        PlayerCountManager count = PlayerCountManager.Instance;
        count.playerCount = 2;
        count.minPlayersBotFillCount = 4;
        count.botEnabled = true;
        Assert.Equal(4, count.GetTotalPlayerCount());
        count.playerCount = 6;
        Assert.Equal(6, count.GetTotalPlayerCount());
        count.botEnabled = false;
        count.playerCount = 2;
        Assert.Equal(2, count.GetTotalPlayerCount());
    }

    /// <summary>
    /// The two SetLastManStandingButton buttons are told apart by their isLastManStanding field,
    /// and a tap sets the manager flag to that field. In a score race a car killed with
    /// KillPlayerTemporarly is active with its collider on again after five seconds; with
    /// StartRound's third argument true the same kill leaves it perma-dead and inactive, and the
    /// end screen stays hidden because two of three cars remain.
    /// </summary>
    [Fact]
    public void GameMode_ScoreRaceBringsKilledCarsBackLastManStandingKeepsThemOut()
    {
        Load("MainMenu");
        SetLastManStandingButton[] modes = Object.FindObjectsOfType<SetLastManStandingButton>();
        Tap(System.Array.Find(modes, m => m.isLastManStanding).GetComponent<Button>());
        Assert.True(PlayerCountManager.Instance.isLastManStanding);
        Tap(System.Array.Find(modes, m => !m.isLastManStanding).GetComponent<Button>());
        Assert.False(PlayerCountManager.Instance.isLastManStanding);

        PlayerMovement[] cars = StartRound(3);
        cars[1].KillPlayerTemporarly(0);
        Engine.Run(5);
        Assert.True(cars[1].gameObject.activeSelf);
        Assert.True(cars[1].GetComponent<Collider2D>().enabled);

        cars = StartRound(3, 0, true);
        cars[1].KillPlayerTemporarly(0);
        Engine.Run(5);
        Assert.True(cars[1].isPermaDead);
        Assert.False(cars[1].gameObject.activeSelf);
        Assert.False(GameManager.Instance.endScreen.activeSelf);
    }

    /// <summary>
    /// Toggle 1 is the joystick choice and toggle 0 the other one; the pick is stored as
    /// SelectedControls and is restored on the toggles after MainMenu is loaded again.
    /// </summary>
    [Fact]
    public void Controls_ChoiceIsSavedAndTheOtherKindIsHiddenInALevel()
    {
        Load("MainMenu");
        ControlSettingsMenu menu = Find<ControlSettingsMenu>();
        Tap(menu.myToggles[1]);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedControls"));
        Assert.Equal(ControlSettingsManager.ControlSettingsEnum.joystick, ControlSettingsManager.Instance.selectedControlSettings);
        Assert.False(menu.myToggles[0].isOn);

        // The two toggles are one group: a tap on the other one switches, a tap on the one that is on keeps it.
        Tap(menu.myToggles[0]);
        Tap(menu.myToggles[0]);
        Assert.Equal((true, false), (menu.myToggles[0].isOn, menu.myToggles[1].isOn));
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedControls"));
        Tap(menu.myToggles[1]);
        Load("MainMenu");
        menu = Find<ControlSettingsMenu>();
        Assert.Equal((false, true), (menu.myToggles[0].isOn, menu.myToggles[1].isOn));

        // The Buttons selector keeps the default control type; after one frame only the selector
        // whose myControlType matches the stored joystick choice stays active.
        ControlSettingsSelector buttons = Add<ControlSettingsSelector>("Buttons");
        ControlSettingsSelector joystick = Add<ControlSettingsSelector>("Joystick");
        joystick.myControlType = ControlSettingsManager.ControlSettingsEnum.joystick;
        Engine.Frame();
        Assert.False(buttons.gameObject.activeSelf);
        Assert.True(joystick.gameObject.activeSelf);
    }

    /// <summary>
    /// An index with no matching choice leaves the current one in place: after 1, asking for 5
    /// still reports 1, and 0 then switches back.
    /// </summary>
    [Fact]
    public void ControlSettingsManager_KeepsItsChoiceForAnUnknownStoredIndex()
    {
        Load("MainMenu");
        ControlSettingsManager controls = ControlSettingsManager.Instance;
        controls.SetControlSettings(1);
        Assert.Equal(1, controls.GetSelectedIndex());
        controls.SetControlSettings(5);
        Assert.Equal(1, controls.GetSelectedIndex());
        controls.SetControlSettings(0);
        Assert.Equal(0, controls.GetSelectedIndex());
    }

    /// <summary>
    /// The customisation pair edits one player at a time, starting at Player 1 with previous
    /// disabled. ChangePlayerColor alters only the working copy, so GetPlayerColor keeps the
    /// original until ApplyChanges. After Engine.Reset player 1 reads back white while player 2
    /// keeps its original, so ApplyChanges also stores what it applies.
    /// </summary>
    [Fact]
    public void Colours_ChangedAppliedSavedAndReadBackOnTheNextStart()
    {
        Load("MainMenu");
        PlayerCustomizationScript customization = Add<PlayerCustomizationScript>();
        customization.myImage = customization.gameObject.AddComponent<Image>();
        customization.colorPicker = customization.gameObject.AddComponent<ColorPicker>();
        PlayerCustomizationSelection selection = Add<PlayerCustomizationSelection>();
        selection.customizationScript = customization;
        selection.displayText = Add<TextMeshProUGUI>();
        selection.previousButton = Scenes.MakeButton("Previous", selection.PreviousPlayer);
        selection.nextButton = Scenes.MakeButton("Next", selection.NextPlayer);
        Engine.Frame();
        Assert.False(selection.previousButton.interactable);

        Tap(selection.nextButton);
        Assert.Equal("Player 2", selection.displayText.text);
        Assert.Equal(Scenes.OriginalColors[1], customization.myImage.color);
        Assert.Equal(Scenes.OriginalColors[1], customization.colorPicker.CurrentColor);

        customization.colorPicker.CurrentColor = Color.white;
        customization.ChangePlayerColor();
        Assert.Equal(Scenes.OriginalColors[1], ColorManager.Instance.GetPlayerColor(1));
        customization.ApplyChanges();
        Assert.Equal(Color.white, ColorManager.Instance.GetPlayerColor(1));

        // From Player 2, eight taps reach Player 10; the two extra taps land on the disabled next
        // button and change nothing.
        for (int i = 0; i < 10; i++) Tap(selection.nextButton);
        Assert.Equal("Player 10", selection.displayText.text);
        Assert.False(selection.nextButton.interactable);

        // ApplyColorsToPlayerSelection paints each entry of players with that player's current
        // colour, so entry 1 turns white.
        ApplyColorsToPlayerSelection apply = Add<ApplyColorsToPlayerSelection>();
        apply.players = new[] { Add<SpriteRenderer>().gameObject, Add<SpriteRenderer>().gameObject };
        Engine.Run(0.1f);
        Assert.Equal(Color.white, apply.players[1].GetComponent<SpriteRenderer>().color);

        Engine.Reset();
        Load("MainMenu");
        Assert.Equal(Color.white, ColorManager.Instance.GetPlayerColor(1));
        Assert.Equal(Scenes.OriginalColors[2], ColorManager.Instance.GetPlayerColor(2));
    }

    /// <summary>
    /// ColorManager keeps applied player colours apart from a customise copy. Discard drops the
    /// unapplied white from the copy, and ResetCustomizeColorsToOriginalColors returns the copy to
    /// red even after white was applied, leaving the applied white alone.
    /// </summary>
    [Fact]
    public void ColorManager_DiscardAndResetWorkOnTheCopyOnly()
    {
        Load("MainMenu");
        ColorManager colors = ColorManager.Instance;
        colors.ChangeCustomizeColor(0, Color.white);
        colors.DiscardCustomizedColors();
        Assert.Equal(Color.red, colors.GetCustomizeColor(0));

        colors.ChangeCustomizeColor(0, Color.white);
        colors.ApplyCustomizedColors();
        colors.ResetCustomizeColorsToOriginalColors();
        Assert.Equal(Color.red, colors.GetCustomizeColor(0));
        Assert.Equal(Color.white, colors.GetPlayerColor(0));
        // Applied but not saved: a new start reads the originals.
        Engine.Reset();
        Load("MainMenu");
        Assert.Equal(Color.red, ColorManager.Instance.GetPlayerColor(0));
    }

    /// <summary>
    /// Covers each way a scene change is started here: LevelManager by index, LoadLevel after a
    /// delay, at once or to quit, WaitAndLoadLevel, LoadLevelByManager, RandomLevelManager and
    /// RestartLevel.
    /// </summary>
    [Fact]
    public void LevelsAndScenes_LoadByIndexNameDelayAndManager()
    {
        Load("MainMenu");
        GameObject kept = Add<BehaviourDontDestroyOnLoad>().gameObject;
        LevelManager.Instance.LoadLevel(0);
        Load("Level1");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        // The BehaviourDontDestroyOnLoad object must still exist after Level1 loads; a destroyed
        // Unity object compares false.
        Assert.True(kept);

        Input.SetKey(KeyCode.Escape, true);
        Engine.Run(0.1f);
        Input.SetKey(KeyCode.Escape, false);
        // FindObjectsOfTypeAll also returns inactive objects, so this checks that one Escape press
        // leaves exactly one EscapeCanvas clone in existence.
        Assert.Single(System.Array.FindAll(Resources.FindObjectsOfTypeAll<Transform>(), t => t.name == "EscapeCanvas(Clone)"));

        // Time scale is set to 1 so that the delay runs at normal speed: the load must not have
        // happened at 0.9 s and must have happened by 1.1 s.
        Time.timeScale = 1;
        Add<LoadLevel>().WaitAndLoadLevel("MainMenu");
        Engine.Run(0.9f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        Add<WaitAndLoadLevel>().levelToLoad = "Level1";
        Engine.Run(1.6f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Add<LoadLevelByManager>().levelToLoad = "MainMenu";
        Engine.Run(0.1f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        RandomLevelManager random = Add<RandomLevelManager>();
        // With a single scene in the list, GetRandomScene can only return Level1.
        random.availableScenes = new SceneObject[] { "Level1" };
        Engine.Frame();
        Add<LoadLevel>().LoadLevelNow(RandomLevelManager.Instance.GetRandomScene());
        Engine.Frame();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        GameManager before = GameManager.Instance;
        Add<RestartLevel>().RestartNow();
        Engine.Frame();
        // A restart rebuilds the scene, so GameManager.Instance must be a live object other than
        // the one held before.
        Assert.True(GameManager.Instance && GameManager.Instance != before);

        Engine.Frame();
        Time.timeScale = 1;
        Add<LoadLevel>().WaitAndExitApp();
        Engine.Run(0.6f);
        // WaitAndExitApp must have asked the application to quit within 0.6 s.
        Assert.True(Application.isQuitting);
    }
}
