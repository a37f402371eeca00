using System.Collections.Generic;

/// <summary>
/// The podium titles of a funny-rank season: the first three places get the gold, silver and
/// copper medal.
/// </summary>
public static class FunnyRankViewItem
{
    private static readonly IDictionary<int, ChipType> rankMedalMap = new Dictionary<int, ChipType>()
    {
        { 1, ChipType.Au },
        { 2, ChipType.Ag },
        { 3, ChipType.Cu },
    };

    private static readonly IDictionary<ChipType, string> medalIconMap = new Dictionary<ChipType, string>()
    {
        { ChipType.Au, "Icon_Gold" },
        { ChipType.Ag, "Icon_Silver" },
        { ChipType.Cu, "Icon_Copper" },
    };

    /// <summary>
    /// The medal's sprite for place 1 to 3.
    /// </summary>
    public static string GetIconName(int _rank)
    {
        return medalIconMap[rankMedalMap[_rank]];
    }

    /// <summary>
    /// The medal's name for place 1 to 3 ("金奖章").
    /// </summary>
    public static string GetRankName(int _rank)
    {
        return rankMedalMap[_rank].GetDesc();
    }
}
