// Stands in for NGUI's UIBasicSprite: a sprite widget with a fill amount (radial/bar fill, 0..1).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    private float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = System.Math.Clamp(value, 0f, 1f); }
    }
}
