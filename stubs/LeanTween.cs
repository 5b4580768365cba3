// Stand-in for LeanTween (tweening plug-in): each tween lands on its end value at once.
using System;
using UnityEngine;

public enum LeanTweenType { linear, easeInOutSine, easeInBounce, easeInOutBounce }

public class LTDescr
{
    internal LTDescr() { }
    public LTDescr setEase(LeanTweenType easeType) => this;
    public LTDescr setOnComplete(Action onComplete)
    {
        // Runs the callback at once, inside this call; LeanTween runs it later, when the tween
        // ends.
        onComplete?.Invoke();
        return this;
    }
}

public static class LeanTween
{
    static LTDescr Done(GameObject gameObject, Func<Transform, Vector3> to)
    {
        Transform t = gameObject.transform;
        t.localScale = to(t);
        return new LTDescr();
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) => Done(gameObject, t => to);
    public static LTDescr scaleX(GameObject gameObject, float to, float time) => Done(gameObject, t => new Vector3(to, t.localScale.y, t.localScale.z));
    public static LTDescr scaleY(GameObject gameObject, float to, float time) => Done(gameObject, t => new Vector3(t.localScale.x, to, t.localScale.z));
    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        gameObject.transform.position = to;
        return new LTDescr();
    }
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        t.localPosition = new Vector3(t.localPosition.x, to, t.localPosition.z);
        return new LTDescr();
    }
}
