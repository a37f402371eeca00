/// <summary>
/// How the finish panel shows a funny-rank theme's count: its icon and the icon's size there.
/// </summary>
public class FunnyRankThemeInfo
{
    public FUNNY_RANK_THEME FunnyRankTheme { get; private set; }
    public ATLAS_TYPE AtlasType { get; private set; }
    public string SpriteName { get; private set; }
    public int IconWidthInFinish { get; private set; }

    public FunnyRankThemeInfo(FUNNY_RANK_THEME _theme, ATLAS_TYPE _atlasType, string _spriteName, int _iconWidthInFinish)
    {
        FunnyRankTheme = _theme;
        AtlasType = _atlasType;
        SpriteName = _spriteName;
        IconWidthInFinish = _iconWidthInFinish;
    }
}
