// Stands in for NGUI's UITweener: the base of the tweens. An enabled tween moves its factor from 0
// to 1 (forward) or back to 0 (reverse) over `duration` seconds of frame time, applies the value,
// then disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : UIWidgetContainer
{
    /// Shapes the 0..1 factor; none plays linearly.
    public AnimationCurve animationCurve;
    public float duration = 1f;
    /// UI tweens run on unscaled frame time, so slow motion does not slow the menus.
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor;
    private int mDir = 1;

    protected void Update()
    {
        float delta = ignoreTimeScale ? Engine.FixedStep : Time.deltaTime;
        mFactor += duration > 0f ? mDir * delta / duration : mDir;
        if (mDir > 0 ? mFactor >= 1f : mFactor <= 0f) Finish();
        else Sample(mFactor, false);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    /// Plays from the current factor towards the end of the chosen direction.
    public void Play(bool forward)
    {
        mDir = forward ? 1 : -1;
        enabled = true;
    }

    /// Plays the other way from where it is.
    public void Toggle()
    {
        Play(mDir < 0);
    }

    /// Jumps to the start of the current direction and applies that value.
    public void ResetToBeginning()
    {
        mFactor = mDir > 0 ? 0f : 1f;
        Sample(mFactor, false);
    }

    /// Completes the tween at once: applies the end value, stops, and runs onFinished.
    public void Finish()
    {
        mFactor = mDir > 0 ? 1f : 0f;
        Sample(mFactor, true);
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Set(onFinished, del);
    }

    private void Sample(float factor, bool isFinished)
    {
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(factor) : factor, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}
