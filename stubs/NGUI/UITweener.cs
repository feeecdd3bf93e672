// Stand-in for NGUI: tweens that run in the frame loop (on unscaled time, as NGUI's do), UIPlayTween and EventDelegate.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public int tweenGroup;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float mFactor;
    bool mReverse;

    protected void Update()
    {
        float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
        mFactor += mReverse ? -step : step;
        bool done = mFactor >= 1f || mFactor <= 0f;
        mFactor = Mathf.Clamp01(mFactor);
        OnUpdate(mFactor);
        if (done)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    public void Play(bool forward) { mReverse = !forward; enabled = true; }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    // Back to the start of the current direction: from (forward) or to (reverse).
    public void ResetToBeginning() { mFactor = mReverse ? 1f : 0f; OnUpdate(mFactor); }

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    protected override void OnUpdate(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = Mathf.Lerp(from, to, f);
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;

    protected override void OnUpdate(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.color = new Color(Mathf.Lerp(from.r, to.r, f), Mathf.Lerp(from.g, to.g, f), Mathf.Lerp(from.b, to.b, f), Mathf.Lerp(from.a, to.a, f));
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

// Plays the tweens of group 0 on the target (itself when none is set); nothing happens while the target is inactive.
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;

    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        if (!go.activeInHierarchy) return;
        foreach (UITweener tw in go.GetComponents<UITweener>())
            if (tw.tweenGroup == 0) tw.Play(forward);
    }
}

// A call of a named method on a script, kept (and copied with its object) in callback lists such as UITweener.onFinished.
[System.Serializable]
public class EventDelegate
{
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;

    public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

    public void Execute()
    {
        if (mTarget == null) return;
        for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
            if (m != null) { m.Invoke(mTarget, null); return; }
        }
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}
