// Stand-in for the LeanTween plug-in: tweens run at the end of every engine frame (linear in time) and call their OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static float lastTime;

    /// <summary>
    /// The count is ignored and the tween list grows as needed, while LeanTween sizes its tween
    /// pool from it.
    /// </summary>
    public static void init(int maxSimultaneousTweens)
    {
    }

    private static void DropIfReset()
    {
        if (Time.time < lastTime)
        {
            tweens.Clear();
        }
        lastTime = Time.time;
    }

    private static LTDescr Push(GameObject gameObject, float time, Func<Vector3> read, Action<Vector3> write, Vector3 to)
    {
        DropIfReset();
        Engine.FrameEnd -= Update;
        Engine.FrameEnd += Update;
        LTDescr d = new LTDescr { gameObject = gameObject, time = time, read = read, write = write, to = to };
        tweens.Add(d);
        return d;
    }

    private static LTDescr PushFloat(GameObject gameObject, float time, Func<float> read, Action<float> write, float to)
    {
        return Push(gameObject, time, () => new Vector3(read(), 0f, 0f), v => write(v.x), new Vector3(to, 0f, 0f));
    }

    private static void Update()
    {
        DropIfReset();
        float dt = Time.deltaTime;
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.finished || d.paused)
            {
                continue;
            }
            if (!ReferenceEquals(d.gameObject, null) && d.gameObject == null)
            {
                d.finished = true;
                tweens.Remove(d);
                continue;
            }
            if (d.Advance(dt))
            {
                d.finished = true;
                tweens.Remove(d);
                if (d.onComplete != null)
                {
                    d.onComplete();
                }
            }
        }
    }

    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr d in tweens.FindAll(x => ReferenceEquals(x.gameObject, gameObject)))
        {
            d.finished = true;
            tweens.Remove(d);
        }
    }

    public static void pause(GameObject gameObject)
    {
        // Paused tweens are skipped by Update and never restarted, since this stub has no resume,
        // unlike LeanTween.
        foreach (LTDescr d in tweens)
        {
            if (ReferenceEquals(d.gameObject, gameObject))
            {
                d.paused = true;
            }
        }
    }

    public static bool isTweening(GameObject gameObject)
    {
        return tweens.Exists(x => ReferenceEquals(x.gameObject, gameObject));
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return delayedCall(null, delayTime, callback);
    }

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        return Push(gameObject, delayTime, null, null, Vector3.zero).setOnComplete(callback);
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return PushFloat(gameObject, time, null, callOnUpdate, to).setFrom(from);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, () => t.position, v => t.position = v, to);
    }

    public static LTDescr move(GameObject gameObject, Transform to, float time)
    {
        LTDescr d = move(gameObject, Vector3.zero, time);
        // The target's position is read once, when the tween starts, so a target that moves
        // afterwards is not followed, while LeanTween tracks it each frame.
        d.toFrom = f => to.position;
        return d;
    }

    public static LTDescr move(GameObject gameObject, Vector3[] to, float time)
    {
        LTDescr d = move(gameObject, Vector3.zero, time);
        d.path = to;
        return d;
    }

    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
    {
        return Push(rectTrans.gameObject, time, () => rectTrans.anchoredPosition3D, v => rectTrans.anchoredPosition3D = v, to);
    }

    public static LTDescr moveX(RectTransform rectTrans, float to, float time)
    {
        return PushFloat(rectTrans.gameObject, time, () => rectTrans.anchoredPosition.x, x => rectTrans.anchoredPosition = new Vector2(x, rectTrans.anchoredPosition.y), to);
    }

    public static LTDescr moveY(RectTransform rectTrans, float to, float time)
    {
        return PushFloat(rectTrans.gameObject, time, () => rectTrans.anchoredPosition.y, y => rectTrans.anchoredPosition = new Vector2(rectTrans.anchoredPosition.x, y), to);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, () => t.localPosition, v => t.localPosition = v, to);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return PushFloat(gameObject, time, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), to);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, () => t.localScale, v => t.localScale = v, to);
    }

    public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time)
    {
        return scale(rectTrans.gameObject, to, time);
    }

    public static LTDescr rotate(RectTransform rectTrans, float to, float time)
    {
        LTDescr d = Push(rectTrans.gameObject, time, () => rectTrans.localEulerAngles, v => rectTrans.localEulerAngles = v, Vector3.zero);
        d.toFrom = f => f + new Vector3(0f, 0f, to);
        return d;
    }

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, () => t.localEulerAngles, v => t.localEulerAngles = v, to);
    }

    public static LTDescr alpha(RectTransform rectTrans, float to, float time)
    {
        Image image = rectTrans.GetComponent<Image>();
        return PushFloat(rectTrans.gameObject, time, () => image.color.a, a => image.color = new Color(image.color.r, image.color.g, image.color.b, a), to);
    }

    public static LTDescr textAlpha(RectTransform rectTrans, float to, float time)
    {
        Text text = rectTrans.GetComponent<Text>();
        return PushFloat(rectTrans.gameObject, time, () => text.color.a, a => text.color = new Color(text.color.r, text.color.g, text.color.b, a), to);
    }

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        return PushFloat(canvasGroup.gameObject, time, () => canvasGroup.alpha, a => canvasGroup.alpha = a, to);
    }
}
