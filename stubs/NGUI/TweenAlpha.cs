// Stands in for NGUI's TweenAlpha: fades the widget on the object (or, without one, the widgets
// under it, as a panel fades) from `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            UIRect rect = GetComponent<UIRect>();
            if (rect != null)
            {
                rect.alpha = value;
                return;
            }
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) w.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from + (to - from) * factor;
    }
}
