// Stands in for NGUI's UIWidget: a drawn rectangle with a size, a colour and an aspect-ratio lock.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum AspectRatioSource
    {
        Free,
        BasedOnWidth,
        BasedOnHeight,
    }

    private int mWidth = 100;
    private int mHeight = 100;
    private Color mColor = Color.white;
    private float mAspectRatio = 1f;

    /// While Free, the ratio follows the size; once locked, setting one side sets the other.
    public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor = new Color(mColor.r, mColor.g, mColor.b, value); }
    }

    public int width
    {
        get { return mWidth; }
        set
        {
            mWidth = System.Math.Max(2, value);
            if (keepAspectRatio != AspectRatioSource.Free)
                mHeight = System.Math.Max(2, (int)System.MathF.Round(mWidth / mAspectRatio));
            updateAspect();
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            mHeight = System.Math.Max(2, value);
            if (keepAspectRatio != AspectRatioSource.Free)
                mWidth = System.Math.Max(2, (int)System.MathF.Round(mHeight * mAspectRatio));
            updateAspect();
        }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    /// Sets both sides without the aspect lock (used by widgets that size themselves).
    protected void SetSize(int w, int h)
    {
        mWidth = System.Math.Max(2, w);
        mHeight = System.Math.Max(2, h);
        updateAspect();
    }

    private void updateAspect()
    {
        if (keepAspectRatio == AspectRatioSource.Free) mAspectRatio = (float)mWidth / mHeight;
    }

    /// Snaps the widget to whole pixels; subclasses also take their natural size.
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(System.MathF.Round(p.x), System.MathF.Round(p.y), System.MathF.Round(p.z));
    }
}
