// Stands in for NGUI's UIButton: a click runs its onClick list; its normal-state sprite is shown
// on the sprite of its object.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIWidgetContainer
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    private string mNormalSprite;

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }

    /// Sent by a click on the object; a disabled button ignores it.
    public void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}
