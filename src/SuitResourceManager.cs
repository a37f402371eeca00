using HeroType = GameLogicNew.RoleLogicNew.HeroType;

/// <summary>
/// Where a hero's suit textures are: Resources path Textures/Hero/&lt;hero name&gt;_&lt;suit index&gt;.
/// </summary>
public class SuitResourceManager
{
    public const string TEX_ROOT = "Textures/Hero/";

    private SuitResourceManager() { }

    /// <summary>
    /// The body texture of hero _roleType in suit _suitIndex (1 to 5), e.g. Textures/Hero/BHSon_2.
    /// </summary>
    public string GetTexName(int _roleType, int _suitIndex)
    {
        return TEX_ROOT + HeroType.GetNameByType(_roleType) + "_" + _suitIndex;
    }
}
