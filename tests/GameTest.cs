// Test helper: each test starts from a clean engine, fresh statics and an empty PlayerPrefs file,
// with the host's scenes and prefabs, and reads what the game printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly string prefsFile = Path.GetTempFileName();

    static readonly Dictionary<FieldInfo, object> statics = new Dictionary<FieldInfo, object>();

    /// <summary>The scripts' static fields as the game starts, restored before each test.</summary>
    static GameTest()
    {
        Scenes.Register();
        foreach (Type t in typeof(Constants).Assembly.GetTypes())
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) statics[f] = f.GetValue(null);
    }

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Engine.Reset();
        Engine.Out = output;
        foreach (KeyValuePair<FieldInfo, object> f in statics) f.Key.SetValue(null, f.Value);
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

    protected static GameObject Ship { get { return GameObject.FindWithTag("PlayerShip"); } }

    protected static AudioSource Music { get { return GameObject.FindWithTag("SoundManager").audio; } }

    protected static GameObject Open(string prefab) { return Program.Open(prefab); }

    protected static void Wait(float seconds) { Engine.Wait(seconds); }

    /// <summary>Sets the fire mode and weapon, as the fire-switch and switch-weapon buttons do.</summary>
    protected static void Missiles()
    {
        Click("fireSwitchOnBtn");
        Click("switchWeaponBtn");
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
