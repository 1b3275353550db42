// Stand-in for LeanTween, written from the game's calls: move, moveLocal and scale tweens that run
// frame by frame on Time.deltaTime from a driver object that LeanTween makes in the running scene.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// This stub has only five ease types, whereas LeanTween's own LeanTweenType has many more, such as
/// easeInQuad and easeInOutSine.
/// </summary>
public enum LeanTweenType { linear, easeOutQuint, easeOutExpo, easeOutElastic, easeOutBack }

public class LTDescr
{
    internal GameObject obj;
    internal Func<Transform, Vector3> get;
    internal Action<Transform, Vector3> set;
    internal Vector3 from, to;
    internal float time, delay, passed;
    internal bool started;
    internal LeanTweenType ease;
    internal Action onComplete;

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    /// <summary>
    /// Here the ease can only be set from the enum; LeanTween's setEase also accepts an
    /// AnimationCurve.
    /// </summary>
    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setEaseOutQuint() => setEase(LeanTweenType.easeOutQuint);
    public LTDescr setEaseOutExpo() => setEase(LeanTweenType.easeOutExpo);

    /// <summary>Advances by dt; true once the end value is reached.</summary>
    internal bool Step(float dt)
    {
        if (delay > 0f) { delay -= dt; return false; }
        if (!started) { started = true; from = get(obj.transform); }
        passed += dt;
        float t = time <= 0f ? 1f : Mathf.Clamp01(passed / time);
        set(obj.transform, t >= 1f ? to : Vector3.LerpUnclamped(from, to, Curve(t)));
        return t >= 1f;
    }

    float Curve(float t)
    {
        const float back = 1.70158f;
        switch (ease)
        {
            case LeanTweenType.easeOutQuint: return 1f - Mathf.Pow(1f - t, 5f);
            case LeanTweenType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * t);
            case LeanTweenType.easeOutElastic: return Mathf.Pow(2f, -10f * t) * (float)Math.Sin((t * 10f - .75f) * (2f * Math.PI / 3f)) + 1f;
            case LeanTweenType.easeOutBack: return 1f + (back + 1f) * Mathf.Pow(t - 1f, 3f) + back * Mathf.Pow(t - 1f, 2f);
            default: return t;
        }
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static Driver driver;

    class Driver : MonoBehaviour
    {
        void Update()
        {
            foreach (LTDescr d in tweens.ToList())
            {
                if (!tweens.Contains(d)) continue;
                // A tween whose object is destroyed is dropped.
                if (d.obj == null) { tweens.Remove(d); continue; }
                if (!d.Step(Time.deltaTime)) continue;
                tweens.Remove(d);
                d.onComplete?.Invoke();
            }
        }
    }

    static LTDescr add(GameObject obj, Vector3 to, float time, Func<Transform, Vector3> get, Action<Transform, Vector3> set)
    {
        if (driver == null)
            driver = new GameObject("LeanTween").AddComponent<Driver>();
        LTDescr d = new LTDescr { obj = obj, to = to, time = time, get = get, set = set };
        tweens.Add(d);
        return d;
    }

    public static LTDescr move(GameObject obj, Vector3 to, float time) => add(obj, to, time, t => t.position, (t, v) => t.position = v);
    public static LTDescr moveLocal(GameObject obj, Vector3 to, float time) => add(obj, to, time, t => t.localPosition, (t, v) => t.localPosition = v);
    public static LTDescr scale(GameObject obj, Vector3 to, float time) => add(obj, to, time, t => t.localScale, (t, v) => t.localScale = v);

    /// <summary>Drops every tween without calling back.</summary>
    public static void cancelAll() => tweens.Clear();
}
