using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the game as a new process would, from saved data in a folder of the test's own, and
/// plays it through the console front end.
/// </summary>
static class Play
{
    public static void NewData()
    {
        string folder = Path.Combine(Path.GetTempPath(), "corgi-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
    }

    /// <summary>Resets the statics that a new process starts with, then starts the scene.</summary>
    public static string Launch(string scene = "game")
    {
        Engine.Reset();
        GameManager.isPlay = GameManager.pause = GameManager.isContinue = false;
        GameManager.isDeathCount = 0;
        AdsManager.isReward = false;
        typeof(AdsManager).GetField("isAdsBannerSet", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        RuntimeHelpers.RunClassConstructor(typeof(Boot).TypeHandle);
        return Capture(() =>
        {
            if (scene == "game")
            {
                Boot.Launch();
            }
            else
            {
                SceneManager.LoadScene(scene);
            }
        });
    }

    public static string Do(params string[] commands)
    {
        return Capture(() => Array.ForEach(commands, ConsoleHost.Execute));
    }

    static string Capture(Action act)
    {
        TextWriter before = Console.Out;
        StringWriter text = new StringWriter();
        Console.SetOut(text);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(before);
        }
        return text.ToString();
    }

    /// <summary>Runs frames until the condition holds, as `wait` would; fails after the limit.</summary>
    public static string Until(Func<bool> condition, float seconds = 60)
    {
        return Capture(() =>
        {
            for (int frame = 0; !condition(); frame++)
            {
                Assert.True(frame < seconds * 60, "timed out");
                Engine.Frame();
            }
        });
    }

    public static bool Active(string name)
    {
        return Do("where " + name).Contains(" active");
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    public static GameManager Game { get { return Get<GameManager>("GameManager"); } }
    public static Player2 Dog { get { return Get<Player2>("Player"); } }
    public static Animation Model(GameObject owner) { return owner.transform.GetChild(0).GetComponent<Animation>(); }

    /// <summary>Launches with the saved progress and taps the touch area after the title's fade.</summary>
    public static string Run(int clearStage = 1)
    {
        UserData.SetClearStageIndex(clearStage);
        return Launch() + Do("wait 1", "click TouchArea");
    }

    public static string Die()
    {
        return Until(() => Dog.hamzziState == Player2.HamzziState.Death);
    }

    public static string Crash()
    {
        return Run() + Die();
    }

    /// <summary>Puts the dog just before the goal in the free lane; the trigger does the rest.</summary>
    public static string Goal()
    {
        Dog.transform.position = new Vector3(2.2f, -1.5f, GameObject.Find("EndMap").transform.position.z - 0.7f);
        return Until(() => Active("BabyMeat"));
    }
}
