using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean engine, PlayerPrefs in the tests' own emptied file, and a seeded Random.</summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
        Engine.PlayerPrefsFile = Path.Combine(Path.GetTempPath(), "arcade-game-tests", "PlayerPrefs.txt");
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        Scenes.Register();
    }

    /// <summary>Loads a scene and runs the frame in which its scripts start.</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>A scene of the test's own objects.</summary>
    protected static void Build(Action build)
    {
        Engine.Scene("Test", build);
        Load("Test");
    }

    /// <summary>A new object with the component, woken at once as Unity does outside a scene load.</summary>
    protected static T Add<T>(string name = "Test", Transform parent = null) where T : Component => Scenes.Make<T>(name, parent);

    /// <summary>
    /// MainMenu's managers with the round's choices, then Level1 at normal speed, with the jumper
    /// spawner gone so that only the test's own objects meet. The cars are sorted by their ID.
    /// </summary>
    protected static PlayerMovement[] StartRound(int players, int cars = 0, bool lastManStanding = false)
    {
        Load("MainMenu");
        PlayerCountManager count = PlayerCountManager.Instance;
        count.playerCount = players;
        count.botEnabled = cars > players;
        count.minPlayersBotFillCount = cars;
        count.isLastManStanding = lastManStanding;
        Load("Level1");
        Time.timeScale = 1;
        UnityEngine.Object.Destroy(Find<CircleFillSpawner>().gameObject);
        Engine.Frame();
        PlayerMovement[] movers = UnityEngine.Object.FindObjectsOfType<PlayerMovement>();
        Array.Sort(movers, (a, b) => a.GetComponent<PlayerID>().playerID.CompareTo(b.GetComponent<PlayerID>().playerID));
        return movers;
    }

    /// <summary>A tagged circle collider at a place.</summary>
    protected static GameObject Thing(string tag, Vector3 position, bool trigger = true)
    {
        CircleCollider2D collider = Add<CircleCollider2D>(tag);
        collider.tag = tag;
        collider.isTrigger = trigger;
        collider.transform.position = position;
        return collider.gameObject;
    }

    protected static bool KnockedOut(PlayerMovement car) => !car.GetComponent<Collider2D>().enabled;

    /// <summary>Puts a car at a distance from the Center, at rest.</summary>
    protected static void Place(Component car, float radius, float degrees = 90)
    {
        float a = degrees * Mathf.Deg2Rad;
        car.transform.position = new Vector3((float)Math.Cos(a) * radius, (float)Math.Sin(a) * radius, 0);
        Rigidbody2D body = car.GetComponent<Rigidbody2D>();
        if (body) body.velocity = Vector2.zero;
    }

    protected static float Angle(Component car) => Mathf.Rad2Deg * (float)Math.Atan2(car.transform.position.y, car.transform.position.x);

    protected static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static void Tap(Selectable target)
    {
        ((IPointerClickHandler)target).OnPointerClick(new PointerEventData(null));
        Engine.Frame();
    }
}
