// Stands in for NGUI's UILabel: a text widget that keeps its text and font size and sizes itself
// to the text (wide CJK glyphs take the full font size, others half).
using UnityEngine;

public class UILabel : UIWidget
{
    private string mText = "";
    private int mFontSize = 16;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; fitText(); }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = value; fitText(); }
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        fitText();
    }

    private void fitText()
    {
        string[] lines = mText.Split('\n');
        int widest = 0;
        foreach (string line in lines)
        {
            int w = 0;
            foreach (char c in line) w += c >= '\u2E80' ? mFontSize : (mFontSize + 1) / 2;
            widest = System.Math.Max(widest, w);
        }
        SetSize(widest, lines.Length * mFontSize);
    }
}
