// Stand-in for the iTween tween library: not the library, a small replacement written from the
// calls that src/ makes. Each tween is a component on its target, run by the engine stand-in's
// frames over its time after its delay; easing is linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    string kind, onupdate, oncomplete;
    float start, time, delay;
    Vector3 from, to;
    bool wholeNumbers, done;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    static float Get(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    /// <summary>A new tween of a kind ends the target's running one of that kind first.</summary>
    static iTween Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (var running in target.GetComponents<iTween>())
            if (running.kind == kind) running.Finish();
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.time = Get(args, "time", 1);
        tween.delay = Get(args, "delay", 0);
        tween.start = Time.time;
        tween.onupdate = args["onupdate"] as string;
        tween.oncomplete = args["oncomplete"] as string;
        return tween;
    }

    /// <summary>Sets the scale at once to the given x, y and z, and tweens it back.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        var tween = Launch(target, "scale", args);
        tween.to = target.transform.localScale;
        tween.from = new Vector3(Get(args, "x", tween.to.x), Get(args, "y", tween.to.y), Get(args, "z", tween.to.z));
        target.transform.localScale = tween.from;
    }

    /// <summary>Shakes the scale by the given amounts, dying away back to where it was.</summary>
    public static void PunchScale(GameObject target, Hashtable args)
    {
        var tween = Launch(target, "punchscale", args);
        tween.from = target.transform.localScale;
        tween.to = new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0));
    }

    /// <summary>Sends onupdate with the value between from and to, and oncomplete at the end.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        var tween = Launch(target, "value", args);
        tween.from = new Vector3(Get(args, "from", 0), 0, 0);
        tween.to = new Vector3(Get(args, "to", 0), 0, 0);
        tween.wholeNumbers = args["from"] is int;
    }

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>())
        {
            tween.done = true;
            Destroy(tween);
        }
    }

    void Update()
    {
        float elapsed = Time.time - start - delay;
        if (done || elapsed < 0) return;
        if (time <= 0 || elapsed >= time) Finish();
        else Apply(elapsed / time);
    }

    void Apply(float t)
    {
        if (kind == "scale") transform.localScale = Vector3.Lerp(from, to, t);
        if (kind == "punchscale") transform.localScale = from + to * (MathF.Sin(t * MathF.PI * 4) * (1 - t));
        if (kind == "value" && onupdate != null)
        {
            float value = Mathf.Lerp(from.x, to.x, t);
            gameObject.SendMessage(onupdate, wholeNumbers ? Mathf.RoundToInt(value) : value);
        }
    }

    void Finish()
    {
        if (done) return;
        done = true;
        Apply(1);
        if (oncomplete != null) gameObject.SendMessage(oncomplete);
        Destroy(this);
    }
}
