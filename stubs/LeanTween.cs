// Stand-in for the LeanTween tweening plugin: the tweens the game starts, run on the engine's frames.
using System;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal float from, to, time, delay, passed, last;
    internal int loopCount = 1;
    internal bool pingPong;
    internal Action<float> apply, onUpdate;
    internal Action onComplete;

    public LTDescr setLoopPingPong() { pingPong = true; loopCount = -1; return this; }
    public LTDescr setLoopCount(int count) { loopCount = count; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }

    // Advances the tween; false once it is over.
    internal bool Tick(float dt)
    {
        if (!ReferenceEquals(target, null) && target == null) return false;
        if (delay > 0) { delay -= dt; return true; }
        passed += dt;
        float value = Mathf.Lerp(from, to, time > 0 ? passed / time : 1);
        if (apply != null) apply(value);
        if (onUpdate != null) onUpdate(value);
        if (passed < time) return true;
        if (loopCount > 0 && --loopCount == 0)
        {
            if (onComplete != null) onComplete();
            return false;
        }
        passed = 0;
        if (pingPong) { float f = from; from = to; to = f; }
        last = from;
        return true;
    }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    System.Collections.Generic.List<LTDescr> tweens = new System.Collections.Generic.List<LTDescr>();

    static LTDescr Add(GameObject target, float from, float to, float time, Action<float> apply)
    {
        if (runner == null) runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
        LTDescr tween = new LTDescr { target = target, from = from, to = to, time = time, apply = apply };
        runner.tweens.Add(tween);
        return tween;
    }

    void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
            if (!tween.Tick(Time.deltaTime)) tweens.Remove(tween);
    }

    public static LTDescr value(float from, float to, float time) { return Add(null, from, to, time, null); }
    public static LTDescr value(GameObject gameObject, float from, float to, float time) { return Add(gameObject, from, to, time, null); }
    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time) { return Add(gameObject, from, to, time, callOnUpdate); }

    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
    {
        LTDescr tween = Add(gameObject, 0, add, time, null);
        tween.apply = (float angle) => {
            gameObject.transform.localRotation *= Quaternion.AngleAxis(angle - tween.last, axis);
            tween.last = angle;
        };
        return tween;
    }

    /// <summary>
    /// In moveLocalX and moveLocalY the start value is read when the tween is made, even with
    /// setDelay. LeanTween itself reads the start position only once the delay has run out.
    /// </summary>
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, t.localPosition.x, to, time, (float x) => { t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z); });
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, t.localPosition.y, to, time, (float y) => { t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z); });
    }
}
