// Stands in for NGUI's UISprite: shows the named sprite of an atlas.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    private string mSpriteName = "";

    public UIAtlas atlas;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }
}
