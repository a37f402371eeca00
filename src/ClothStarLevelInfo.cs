/*
 * Gives the upgrade level of a suit: the suit flag is mapped to a grade letter, and the last row
 * with that grade in the CSV/ClothStarLevel table, loaded once on first use, supplies the level.
 */
using Resource2;
using System;
using System.Collections.Generic;

public class ClothStarLevelInfo
{
    private IList<ClothStarLevel> _clothStarLevelLst;
    private IList<ClothStarLevel> clothStarLevelLst
    {
        get
        {
            if (null == _clothStarLevelLst)
            {
                _clothStarLevelLst = CSVTools.LoadAndAnalyse<ClothStarLevel>("CSV/ClothStarLevel");
            }
            return _clothStarLevelLst;
        }
    }

    /// <summary>
    /// Only SECOND to FIFTH have a grade, with FOURTH and FIFTH sharing S and so the same level;
    /// any other flag, FIRST included, makes the lookup below throw KeyNotFoundException.
    /// </summary>
    private static readonly IDictionary<CLOTH_INDEX_TYPE, string> clothStarMap = new Dictionary<CLOTH_INDEX_TYPE, string>()
    {
        {CLOTH_INDEX_TYPE.SECOND, "B"},
        {CLOTH_INDEX_TYPE.THIRD, "A"},
        {CLOTH_INDEX_TYPE.FOURTH, "S"},
        {CLOTH_INDEX_TYPE.FIFTH, "S"},
    };

    public int getUpdateLevel(CLOTH_INDEX_TYPE _type)
    {
        for (int i = clothStarLevelLst.Count - 1; i >= 0; --i)
        {
            if (clothStarLevelLst[i].ClothStart.Equals(clothStarMap[_type]))
            {
                return clothStarLevelLst[i].UpdateLevel;
            }
        }
        throw new Exception("No Cloth Type:\t" + _type);
    }
}
