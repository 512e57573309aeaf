// Stands in for the NGUI-style tweens (UITweener and TweenAlpha/Color/Position/Rotation/Scale): each moves
// its value from `from` to `to` over `duration` seconds of game time in Update, then stops (Once) or repeats.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Style style = Style.Once;
    public float duration = 1f;
    float mFactor;
    int mDirection = 1;
    bool mStarted;

    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); }
    }

    protected abstract void OnUpdate(float factor);

    // A tween nothing has started yet (one just added) leaves its object alone.
    protected void Update()
    {
        if (!mStarted)
        {
            return;
        }
        mFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mDirection;
        if (style == Style.Loop)
        {
            mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDirection = -mDirection;
        }
        mFactor = Mathf.Clamp01(mFactor);
        OnUpdate(mFactor);
        if (style == Style.Once && mFactor == (mDirection > 0 ? 1f : 0f))
        {
            // A Once tween that reaches its end only disables itself here. NGUI's tweener also
            // runs its onFinished callbacks at that point, and this stub has none to run.
            enabled = false;
        }
    }

    public void Play()
    {
        PlayForward();
    }

    public void PlayForward()
    {
        mDirection = 1;
        mStarted = true;
        OnUpdate(mFactor);
        enabled = true;
    }

    public void PlayReverse()
    {
        mDirection = -1;
        mStarted = true;
        OnUpdate(mFactor);
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mFactor = mDirection > 0 ? 0f : 1f;
        mStarted = true;
        OnUpdate(mFactor);
    }

    protected static T Prepare<T>(GameObject go) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        return tween != null ? tween : go.AddComponent<T>();
    }

    // Starts a one-way run from `from` to `to`; a zero duration jumps to the end at once.
    protected void Run(float time)
    {
        style = Style.Once;
        duration = time;
        mDirection = 1;
        mFactor = time > 0f ? 0f : 1f;
        mStarted = true;
        OnUpdate(mFactor);
        enabled = time > 0f;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    float value
    {
        get { UIRect rect = GetComponent<UIRect>(); return rect != null ? rect.alpha : 1f; }
        set { UIRect rect = GetComponent<UIRect>(); if (rect != null) rect.alpha = value; }
    }

    protected override void OnUpdate(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Prepare<TweenAlpha>(go);
        tween.from = tween.value;
        tween.to = alpha;
        tween.Run(duration);
        return tween;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor)
    {
        // Only a UIWidget's color is set here. NGUI's TweenColor can also drive a material, a
        // light or a sprite renderer.
        GetComponent<UIWidget>().color = Color.Lerp(from, to, factor);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = Prepare<TweenColor>(go);
        tween.from = go.GetComponent<UIWidget>().color;
        tween.to = color;
        tween.Run(duration);
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Prepare<TweenPosition>(go);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.Run(duration);
        return tween;
    }
}

public class TweenRotation : UITweener
{
    public Quaternion from = Quaternion.identity;
    public Quaternion to = Quaternion.identity;

    protected override void OnUpdate(float factor)
    {
        // This stub slerps between the two quaternions. NGUI's TweenRotation keeps Euler angles
        // and by default lerps them one axis at a time, so a large turn can take a different path
        // there.
        transform.localRotation = Quaternion.Slerp(from, to, factor);
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation tween = Prepare<TweenRotation>(go);
        tween.from = go.transform.localRotation;
        tween.to = rot;
        tween.Run(duration);
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Prepare<TweenScale>(go);
        tween.from = go.transform.localScale;
        tween.to = scale;
        tween.Run(duration);
        return tween;
    }
}
