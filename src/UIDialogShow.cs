using UnityEngine;

/// <summary>
/// Writes a dialogue text into its label, character by character or all at once. Scene script,
/// m_pIns set in Awake.
/// </summary>
public class UIDialogShow : MonoBehaviour
{
    public static UIDialogShow m_pIns = null;

    // Characters written per second.
    public float CharsPerSecond = 20f;

    private string text = string.Empty;
    private UILabel label;
    private float shownCount;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// True once the whole text is in the label.
    /// </summary>
    public bool ShowOver
    {
        get { return label == null || (int)shownCount >= text.Length; }
    }

    /// <summary>
    /// Starts writing _str into _label: one character after another when _oneByOne, else at once.
    /// </summary>
    public void SetStr(string _str, UILabel _label, bool _oneByOne)
    {
        text = _str ?? string.Empty;
        label = _label;
        shownCount = _oneByOne ? 0 : text.Length;
        label.text = text.Substring(0, (int)shownCount);
    }

    /// <summary>
    /// Writes the rest of the text at once.
    /// </summary>
    public void ShowTextAll()
    {
        if (label == null) return;
        shownCount = text.Length;
        label.text = text;
    }

    void Update()
    {
        if (ShowOver) return;
        shownCount = Mathf.Min(text.Length, shownCount + CharsPerSecond * Time.deltaTime);
        label.text = text.Substring(0, (int)shownCount);
    }
}
