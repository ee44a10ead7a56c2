// The host: Unity's part. It loads MenuScene and turns typed commands into touches, keys, stick
// moves and frames, until quit, the end of input or Application.Quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
    const string Usage = "commands: click NAME | key escape | stick X Y | wait S | open PATH | show | quit";

    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("MenuScene");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
    }

    static void Run(string[] words)
    {
        if (words.Length == 0) return;
        float x, y;
        switch (words[0])
        {
            case "click" when words.Length == 2:
                Engine.Click(words[1]);
                return;
            case "key" when words.Length == 2 && words[1] == "escape":
                Engine.Key(KeyCode.Escape);
                return;
            case "stick" when words.Length == 3 && Number(words[1], out x) && Number(words[2], out y):
                Engine.Stick(x, y);
                return;
            case "wait" when words.Length == 2 && Number(words[1], out x):
                Engine.Wait(x);
                return;
            case "open" when words.Length == 2:
                Open(words[1]);
                return;
            case "show":
                Show();
                return;
        }
        Console.WriteLine(Usage);
    }

    static bool Number(string text, out float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>A clone of the prefab registered under path, as a scene holding it shows it; null, and a line, if none is.</summary>
    public static GameObject Open(string path)
    {
        UnityEngine.Object prefab = Resources.Load(path);
        if (prefab == null) Console.WriteLine("open: no prefab " + path);
        return prefab == null ? null : (GameObject)UnityEngine.Object.Instantiate(prefab);
    }

    /// <summary>
    /// The screen: the scene, its active root objects, the enabled cameras, the active labels and sprites,
    /// and the player's ship.
    /// </summary>
    public static void Show()
    {
        List<string> roots = new List<string>(), cameras = new List<string>();
        Console.WriteLine("scene: " + Engine.SceneName);
        foreach (GameObject go in Engine.Objects)
        {
            if (!go.activeInHierarchy) continue;
            if (go.transform.parent == null) roots.Add(go.name);
            Camera cam = go.camera;
            if (cam && cam.enabled) cameras.Add(go.name);
        }
        Console.WriteLine("objects: " + string.Join(", ", roots));
        Console.WriteLine("cameras: " + string.Join(", ", cameras));
        foreach (GameObject go in Engine.Objects)
        {
            if (!go.activeInHierarchy) continue;
            UILabel label = go.GetComponent<UILabel>();
            if (label && label.enabled) Console.WriteLine("label " + go.name + ": " + label.text);
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
                Console.WriteLine("sprite " + go.name + ": " + sprite.spriteName);
            MoveShip ship = go.GetComponent<MoveShip>();
            if (ship)
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "ship: x {0:F1}, z {1:F1}, heading {2:F0}, speed {3:F1}, health {4}",
                    go.transform.position.x, go.transform.position.z, ship.heading, ship.speed, ship.Health));
        }
    }
}
