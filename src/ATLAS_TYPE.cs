/// <summary>
/// The sprite atlases icons are drawn from; NONE leaves a sprite without one.
/// </summary>
public enum ATLAS_TYPE
{
    NONE,
    MAIN_ATLAS,
    OTHER_ATLAS,
    ITEM_ATLAS,
    TUTORIAL_ATLAS,
    CHARACTER_ATLAS,
    SUIT_BIG_ICON1,
    SUIT_BIG_ICON2,
    ADD2_ATLAS,
    ADD3_ATLAS,
    ADD4_ATLAS,
    TRUEAWARD_ATLAS,
    TRUEAWARD2_ATLAS,
    TRUEAWARD3_ATLAS,
    OBSOLETETRUEAWARD_ATLAS,
    EXTRA_ATLAS,
}
