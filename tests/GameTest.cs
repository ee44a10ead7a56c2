// Test helper: each test starts from a clean engine, fresh statics and an empty PlayerPrefs file,
// with the host's scenes and prefabs, and reads what the game printed.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly string prefsFile = Path.GetTempFileName();

    static GameTest() { Scenes.Register(); }

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Engine.Reset();
        Engine.Out = output;
        foreach (Type t in new[] { typeof(Constants), typeof(SwitchCameras), typeof(LevelManager), typeof(GamePlayManager) })
            t.TypeInitializer?.Invoke(null, null);
    }

    public void Dispose()
    {
        Engine.Out = Console.Out;
        File.Delete(prefsFile);
    }

    protected string Printed { get { return output.ToString(); } }

    /// <summary>MenuScene as the host starts it, after its first frame.</summary>
    protected void StartMenu()
    {
        Engine.LoadScene("MenuScene");
        Engine.Frame();
    }

    /// <summary>From the menu scene into a mission of that mode and level, as LoadLevel does.</summary>
    protected void StartMission(int mode, int level)
    {
        StartMenu();
        Constants.CURRENT_MODE_IDENTIFIER = mode;
        Constants.CURRENT_LEVEL = level;
        Application.LoadLevel(mode == 2 ? Constants.AFTERNOON_SCENE_IDENTIFIER : Constants.DAY_SCENE_IDENTIFIER);
        Engine.Frame();
        Engine.Frame();
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>A script's private field, read as the inspector would show it.</summary>
    protected static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    protected static void Click(string name) { Assert.True(Engine.Click(name), name + " took no touch"); }
}
