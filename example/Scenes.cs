// The game's two scenes, built in code as Unity would load them: the objects each scene holds with
// their inspector values. Engine scenes are not written; sprites and clips are blank placeholders.
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly Color[] OriginalColors =
    {
        Color.red, Color.blue, Color.green, Color.yellow, new Color(1, 0.5f, 0), new Color(0.6f, 0, 1),
        new Color(0, 1, 1), new Color(1, 0, 1), new Color(0.5f, 0.25f, 0), Color.black
    };

    public static void Register()
    {
        Engine.Scene("MainMenu", BuildMainMenu);
        Engine.Scene("Level1", BuildLevel1);
    }

    public static T Make<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        return go.AddComponent<T>();
    }

    public static Button MakeButton(string name, UnityAction onClick)
    {
        Button button = Make<Button>(name);
        button.gameObject.AddComponent<Image>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static TextMeshProUGUI MakeText(string name, Transform parent = null) => Make<TextMeshProUGUI>(name, parent);

    static void BuildMainMenu()
    {
        Make<PlayerCountManager>("PlayerCountManager");
        Make<ColorManager>("ColorManager").originalPlayerColors = (Color[])OriginalColors.Clone();
        Make<ControlSettingsManager>("ControlSettingsManager");
        LevelManager levels = Make<LevelManager>("LevelManager");
        levels.availableGameLevels = new SceneObject[] { "Level1" };
        levels.escapeCanvasPrefab = Engine.Prefab("EscapeCanvas");
        Make<LevelSelectionManager>("LevelSelectionManager");
        AdmobAdManager ads = Make<AdmobAdManager>("AdmobAdManager");
        ads.bannerID = "banner-placeholder";
        ads.interstitialID = "interstitial-placeholder";
        Make<ShowAdAfterGame>("ShowAdAfterGame");
        Make<GooglePlayManager>("GooglePlayManager");

        // Menu cars bounce on a jumper below them.
        GameObject floor = new GameObject("MenuJumper") { tag = "Jumper" };
        floor.transform.position = new Vector3(0, -3, 0);
        floor.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
        PlayerSelection selection = Make<PlayerSelection>("PlayerSelection");
        selection.playerTextMesh = MakeText("PlayerCountText");
        selection.increaseButton = MakeButton("IncreaseButton", selection.IncreasePlayers);
        selection.decreaseButton = MakeButton("DecreaseButton", selection.DecreasePlayers);
        selection.menuPlayers = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            GameObject car = Make<PlayerID>("MenuPlayer " + i).gameObject;
            car.GetComponent<PlayerID>().playerID = i;
            car.transform.position = new Vector3(-9 + 2 * i, 2, 0);
            car.AddComponent<MenuPlayer>();
            car.AddComponent<SpriteRenderer>();
            car.AddComponent<TrailRenderer>();
            car.AddComponent<Rigidbody2D>();
            car.AddComponent<CircleCollider2D>();
            selection.menuPlayers[i] = car;
        }

        BotSelection bots = Make<BotSelection>("BotSelection");
        bots.myToggle = Make<Toggle>("BotToggle");
        bots.myToggle.onValueChanged.AddListener(on => bots.HandleToggleSwitch());
        bots.mySlider = Make<Slider>("BotSlider");
        bots.mySlider.minValue = 1;
        bots.mySlider.maxValue = 10;
        bots.mySlider.onValueChanged.AddListener(value => bots.HandleSliderValueChanged());
        bots.infoTextMesh = MakeText("BotInfoText");

        SetLastManStandingButton scoreRace = Make<SetLastManStandingButton>("ScoreRaceButton");
        scoreRace.gameObject.AddComponent<Button>().onClick.AddListener(scoreRace.SetLastManStanding);
        SetLastManStandingButton lastMan = Make<SetLastManStandingButton>("LastManStandingButton");
        lastMan.isLastManStanding = true;
        lastMan.gameObject.AddComponent<Button>().onClick.AddListener(lastMan.SetLastManStanding);

        ControlSettingsMenu controls = Make<ControlSettingsMenu>("ControlSettingsMenu");
        controls.myToggles = new[] { Make<Toggle>("ButtonsToggle"), Make<Toggle>("JoystickToggle") };
        controls.myToggles[1].isOn = false;
        ToggleGroup group = controls.gameObject.AddComponent<ToggleGroup>();
        foreach (Toggle toggle in controls.myToggles)
        {
            toggle.group = group;
            toggle.onValueChanged.AddListener(on => controls.HandleToggleChange());
        }

        LevelSelectionButton level = Make<LevelSelectionButton>("Level1Button");
        level.myLevel = "Level1";
        // One tap selects the level and loads it.
        Button levelButton = level.gameObject.AddComponent<Button>();
        levelButton.onClick.AddListener(level.SelectMyLevel);
        levelButton.onClick.AddListener(level.LoadCurrentlySelectedLevel);
    }

    static void BuildLevel1()
    {
        GameObject cam = Make<Camera>("Main Camera").gameObject;
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.GetComponent<Camera>().orthographicSize = 16;
        cam.AddComponent<EZCameraShake.CameraShaker>();

        GameObject center = new GameObject("Center") { tag = "Center" };
        center.AddComponent<CircleCollider2D>().radius = 2.5f;

        GameManager game = Make<GameManager>("GameManager");
        game.endScreen = new GameObject("EndScreen");
        game.endScreen.SetActive(false);
        SingleplayerScoreTexts texts = Make<SingleplayerScoreTexts>("SingleplayerScoreTexts", game.endScreen.transform);
        texts.endScoreTextMesh = MakeText("EndScore", texts.transform);
        texts.highScoreTextMesh = MakeText("HighScore", texts.transform);
        Make<ScoreManager>("ScoreManager");
        Make<TimeManager>("TimeManager").startTimeScale = 0.2f;

        for (int i = 0; i <= 10; i++)
        {
            ScoreText score = Make<ScoreText>(i < 10 ? "ScoreText " + i : "SingleplayerScoreText");
            score.playerID = i % 10;
            score.isSinglePlayerScore = i == 10;
            score.gameObject.AddComponent<TextMeshProUGUI>();
            score.gameObject.AddComponent<Animator>();
            PlayerControlButton button = Make<PlayerControlButton>(i < 10 ? "ControlButton " + i : "SingleplayerControlButton");
            button.playerID = i % 10;
            button.isSinglePlayerButton = i == 10;
            button.gameObject.AddComponent<Button>();
            button.gameObject.AddComponent<Image>();
        }

        GameObject particles = Engine.Prefab("DeathParticles");
        particles.AddComponent<PlayerTextColor>();
        particles.AddComponent<TextMeshPro>();
        particles.AddComponent<WaitAndDestroy>();

        int cars = PlayerCountManager.Instance.GetTotalPlayerCount();
        for (int i = 0; i < cars; i++)
        {
            float angle = 2 * Mathf.PI * i / cars;
            GameObject car = Make<PlayerID>("Player " + i).gameObject;
            car.tag = "Player";
            car.GetComponent<PlayerID>().playerID = i;
            car.transform.position = new Vector3(Mathf.Sin(angle) * 13, (float)System.Math.Cos(angle) * 13, 0);
            car.AddComponent<Rigidbody2D>().gravityScale = 0;
            car.AddComponent<CircleCollider2D>().radius = 0.6f;
            car.AddComponent<SpriteRenderer>();
            car.AddComponent<AudioSource>();
            car.AddComponent<BotController>().enabled = false;
            PlayerMovement movement = car.AddComponent<PlayerMovement>();
            movement.deathParticles = particles;
            movement.jumpSound = new AudioClip();
            movement.deathSound = new AudioClip();
            movement.sizeUpgradeIndicator = Make<Animator>("SizeUpgradeIndicator", car.transform).gameObject;
            movement.fasterMovementIndicator = Make<Animator>("FasterMovementIndicator", car.transform).gameObject;
            movement.sizeUpgradeIndicator.SetActive(false);
            movement.fasterMovementIndicator.SetActive(false);
            PlayerLaserLine laser = Make<PlayerLaserLine>("Laser", car.transform);
            laser.gameObject.AddComponent<LineRenderer>();
            laser.gameObject.AddComponent<EdgeCollider2D>().isTrigger = true;
        }

        GameObject jumper = Engine.Prefab("Jumper");
        jumper.tag = "Jumper";
        jumper.AddComponent<CircleCollider2D>().isTrigger = true;
        jumper.AddComponent<SpriteRenderer>();
        jumper.AddComponent<JumperAndEnemyScript>();
        CircleFillSpawner spawner = Make<CircleFillSpawner>("JumperSpawner");
        spawner.spawnablePrefab = jumper;
        spawner.minRadius = 4;
        spawner.maxRadius = 10;
    }
}
