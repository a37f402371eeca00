/// <summary>
/// A hero's five outfits as bit flags (HeroSuit keeps the unlocked and worn ones as one int each).
/// </summary>
[System.Flags]
public enum CLOTH_INDEX_TYPE
{
    FIRST = 1,
    SECOND = 2,
    THIRD = 4,
    FOURTH = 8,
    FIFTH = 16,
}
