// Stand-in for iTween: ScaleBy and MoveTo tweens on scaled time, with "loop" repeats, Pause and
// Resume. Each tween is a component on its target, as in iTween.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    bool scale;
    Vector3 from, to;
    float duration, elapsed;
    bool loop, paused;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Scales the target's local scale by x, y, z over time seconds.</summary>
    public static void ScaleBy(GameObject target, Hashtable args)
    {
        Vector3 s = target.transform.localScale;
        Add(target, args, true, Vector3.Scale(s, new Vector3(Get(args, "x", 1), Get(args, "y", 1), Get(args, "z", 1))));
    }

    /// <summary>Moves the target to the given x, y, z (local with "islocal") over time seconds.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 p = target.transform.localPosition;
        Add(target, args, false, new Vector3(Get(args, "x", p.x), Get(args, "y", p.y), Get(args, "z", p.z)));
    }

    public static void Pause(GameObject target) { SetPaused(target, true); }
    public static void Resume(GameObject target) { SetPaused(target, false); }

    static void SetPaused(GameObject target, bool value)
    {
        foreach (Component c in target.components) if (c is iTween t) t.paused = value;
    }

    static float Get(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;
    }

    static void Add(GameObject target, Hashtable args, bool scale, Vector3 to)
    {
        iTween t = target.AddComponent<iTween>();
        t.scale = scale;
        t.from = scale ? target.transform.localScale : target.transform.localPosition;
        t.to = to;
        t.duration = Get(args, "time", 1);
        t.loop = (args["loopType"] as string) == "loop";
    }

    void Update()
    {
        if (paused) return;
        elapsed += Time.deltaTime;
        Vector3 v = Vector3.Lerp(from, to, duration > 0 ? elapsed / duration : 1);
        if (scale) transform.localScale = v; else transform.localPosition = v;
        if (elapsed < duration) return;
        if (loop) elapsed = 0; else Destroy(this);
    }
}
