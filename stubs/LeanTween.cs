// Stand-in for LeanTween, the tweening library: the tweens that the game starts, advanced once a
// frame on scaled time by the stand-in engine.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
    pingPong
}

public class LTDescr
{
    internal GameObject target;
    internal float time;
    internal float passed;
    internal Action<float> update;
    internal bool pingPong;

    /// <summary>Back and forth until cancelled.</summary>
    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        return this;
    }

    public LTDescr setLoopType(LeanTweenType type)
    {
        pingPong = type == LeanTweenType.pingPong;
        return this;
    }

    /// <summary>Runs the completion callbacks set on the tween; the calls that the game makes set none.</summary>
    public LTDescr callOnCompletes()
    {
        // Returns the tween without calling anything, unlike LeanTween, where this method invokes
        // the tween's onComplete callbacks.
        return this;
    }
}

public static class LeanTween
{
    internal static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject target, float time, Action<float> update)
    {
        LTDescr tween = new LTDescr { target = target, time = time, update = update };
        tweens.Add(tween);
        return tween;
    }

    /// <summary>Calls back with (value, ratio) each frame, and with exactly the end value on the last.</summary>
    public static LTDescr value(GameObject gameObject, Action<float, float> callOnUpdate, float from, float to, float time)
    {
        return Add(gameObject, time, r => callOnUpdate(r >= 1 ? to : from + (to - from) * r, r));
    }

    public static LTDescr alphaText(RectTransform rectTransform, float to, float time)
    {
        Text text = rectTransform.GetComponent<Text>();
        float from = text.color.a;
        return Add(rectTransform.gameObject, time, r => text.color = new Color(text.color.r, text.color.g, text.color.b, from + (to - from) * r));
    }

    public static LTDescr move(RectTransform rectTrans, Vector2 to, float time)
    {
        Vector2 from = rectTrans.anchoredPosition;
        return Add(rectTrans.gameObject, time, r => rectTrans.anchoredPosition = new Vector2(from.x + (to.x - from.x) * r, from.y + (to.y - from.y) * r));
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = t.position.x;
        return Add(gameObject, time, r => t.position = new Vector3(from + (to - from) * r, t.position.y, t.position.z));
    }

    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Transform t = gameObject.transform;
        Quaternion from = t.localRotation;
        return Add(gameObject, time, r => t.localRotation = from * Quaternion.AngleAxis(add * r, axis));
    }

    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(t => ReferenceEquals(t.target, gameObject));
    }

    public static bool isTweening(GameObject gameObject)
    {
        return tweens.Exists(t => ReferenceEquals(t.target, gameObject));
    }

    internal static void Update()
    {
        foreach (LTDescr t in tweens.ToArray())
        {
            if (!tweens.Contains(t))
            {
                continue;
            }
            if (t.target == null)
            {
                tweens.Remove(t);
                continue;
            }
            t.passed += Time.deltaTime;
            float r = t.passed / t.time;
            if (t.pingPong)
            {
                r %= 2;
                r = r > 1 ? 2 - r : r;
            }
            else if (r >= 1)
            {
                r = 1;
                tweens.Remove(t);
            }
            t.update(r);
        }
    }
}
