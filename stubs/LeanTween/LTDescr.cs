// Stand-in for LeanTween's LTDescr: one running tween and its chained settings.
using System;
using UnityEngine;

public class LTDescr
{
    internal GameObject gameObject;
    internal Func<Vector3> read;
    internal Action<Vector3> write;
    internal Func<Vector3, Vector3> toFrom;
    internal Vector3 from;
    internal Vector3 to;
    internal Vector3[] path;
    internal float time;
    internal float delay;
    internal float passed;
    internal bool started;
    internal bool paused;
    internal bool finished;
    internal LeanTweenType ease;
    internal int loop;
    internal Action onComplete;

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    public LTDescr setLoopClamp()
    {
        loop = 1;
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        loop = 2;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setFrom(Vector3 from)
    {
        this.from = from;
        read = null;
        return this;
    }

    public LTDescr setFrom(float from)
    {
        return setFrom(new Vector3(from, from, from));
    }

    public LTDescr setOrientToPath(bool doesOrient)
    {
        // The flag is ignored and the object is never turned along the path, unlike LeanTween.
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    internal bool Advance(float dt)
    {
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f)
            {
                return false;
            }
            dt = -delay;
            delay = 0f;
        }
        if (!started)
        {
            started = true;
            if (read != null)
            {
                from = read();
            }
            if (toFrom != null)
            {
                to = toFrom(from);
            }
        }
        passed += dt;
        float p = time > 0f ? passed / time : 1f;
        bool done = loop == 0 && p >= 1f;
        float t = done ? 1f : p - (float)Math.Floor(p);
        if (loop == 2 && ((int)Math.Floor(p)) % 2 == 1)
        {
            t = 1f - t;
        }
        // Only punch changes the curve, as a linear rise then fall, and every other ease type runs
        // linear here, while LeanTween applies its easing functions.
        if (ease == LeanTweenType.punch)
        {
            t = t < 0.5f ? t * 2f : 2f - t * 2f;
        }
        if (write != null)
        {
            write(path != null ? Bezier(t) : Vector3.LerpUnclamped(from, to, t));
        }
        return done;
    }

    private Vector3 Bezier(float t)
    {
        int count = path.Length / 4;
        int k = Math.Min((int)(t * count), count - 1);
        float u = t * count - k;
        Vector3 a = path[k * 4], b = path[k * 4 + 2], c = path[k * 4 + 1], d = path[k * 4 + 3];
        float v = 1f - u;
        return a * (v * v * v) + b * (3f * v * v * u) + c * (3f * v * u * u) + d * (u * u * u);
    }
}
