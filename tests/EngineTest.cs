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
        Engine.PlayerPrefsFile = Path.Combine(Path.GetTempPath(), "circle-cars-tests", "PlayerPrefs.txt");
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

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static void Tap(Selectable target)
    {
        ((IPointerClickHandler)target).OnPointerClick(new PointerEventData(null));
        Engine.Frame();
    }
}
