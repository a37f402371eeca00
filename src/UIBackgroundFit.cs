using UnityEngine;

/// <summary>
/// Fits the panels to the screen's shape. The UI is laid out for 1280x720; the UI root keeps the
/// height, so a wider screen is wider in UI units (a 2560x1080 screen is 1707 wide).
/// </summary>
public static class UIBackgroundFit
{
    private const float DESIGN_WIDTH = 1280f;
    private const float DESIGN_HEIGHT = 720f;

    /// <summary>
    /// The screen's width in UI units.
    /// </summary>
    private static float uiWidth
    {
        get { return DESIGN_HEIGHT * Screen.width / Screen.height; }
    }

    /// <summary>
    /// A panel background covers the whole screen: it widens on a wider screen.
    /// </summary>
    public static void AdaptiveBG(UISprite _bg)
    {
        if (uiWidth > _bg.width)
        {
            _bg.width = Mathf.CeilToInt(uiWidth);
        }
    }

    /// <summary>
    /// The bottom background (a picture) grows in both sides so it keeps its shape and still
    /// covers a wider screen.
    /// </summary>
    public static void AdaptiveLastBG(UISprite _bg)
    {
        if (uiWidth > _bg.width)
        {
            float _scale = uiWidth / _bg.width;
            int _height = Mathf.CeilToInt(_bg.height * _scale);
            _bg.width = Mathf.CeilToInt(uiWidth);
            _bg.height = _height;
        }
    }

    /// <summary>
    /// The coin and gem bars keep their distance to the screen's side they sit at.
    /// </summary>
    public static void AdaptiveCoinGem(GameObject _bar)
    {
        Vector3 _pos = _bar.transform.localPosition;
        float _shift = (uiWidth - DESIGN_WIDTH) / 2f;
        _pos.x += _pos.x < 0f ? -_shift : _shift;
        _bar.transform.localPosition = _pos;
    }
}
