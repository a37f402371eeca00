// Stands in for NGUI's UIProgressBar (also the type of a scroll view's scroll bar): a 0..1 value
// and an alpha that fades the widgets it is made of.
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    private float mValue = 1f;
    private float mAlpha = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = System.Math.Clamp(value, 0f, 1f); }
    }

    public float alpha
    {
        get { return mAlpha; }
        set
        {
            mAlpha = System.Math.Clamp(value, 0f, 1f);
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) w.alpha = mAlpha;
        }
    }
}
