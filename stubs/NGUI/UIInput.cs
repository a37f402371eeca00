// Stands in for NGUI's UIInput: a text input field that keeps what was typed in `value` and shows it
// in its label when it has one.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;

    private string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null) label.text = mValue;
        }
    }
}
