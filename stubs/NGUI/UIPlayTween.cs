// Stands in for NGUI's UIPlayTween: when its object is clicked (and it is enabled), plays the
// tweens on its target object.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    /// The object whose tweens play; none means this object.
    public GameObject tweenTarget;
    public Direction playDirection = Direction.Forward;
    public bool resetOnPlay;
    public bool includeChildren;

    /// Sent by a click on the object.
    public void OnClick()
    {
        if (enabled) Play(true);
    }

    /// Plays the target's tweens in the set direction (reversed when forward is false).
    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
        foreach (UITweener tw in tweens)
        {
            if (playDirection == Direction.Toggle)
            {
                tw.Toggle();
                continue;
            }
            bool fwd = forward == (playDirection == Direction.Forward);
            tw.Play(fwd);
            if (resetOnPlay) tw.ResetToBeginning();
        }
    }
}
