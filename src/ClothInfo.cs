/*
 * Finds cloth configuration rows, loaded once from the CSV/Cloth table, either by chip type or by
 * hero number plus suit flag; both lookups throw when nothing matches.
 */
using GameLogicNew;
using System;
using System.Collections.Generic;
using HeroType = GameLogicNew.RoleLogicNew.HeroType;

public class ClothInfo
{
    private IList<Cloth> _clothConfigLst;
    private IList<Cloth> clothConfigLst
    {
        get
        {
            if (null == _clothConfigLst)
            {
                _clothConfigLst = CSVTools.LoadAndAnalyse<Cloth>("CSV/Cloth");
            }
            return _clothConfigLst;
        }
    }

    public Cloth GetClothInfo(ChipType _type)
    {
        // Scanning backward means that when several rows share a chip type, the one nearest the
        // end of the table is returned.
        for (int i = clothConfigLst.Count - 1; i >= 0; --i)
        {
            if (clothConfigLst[i].ClothType == _type)
            {
                return clothConfigLst[i];
            }
        }
        throw new Exception("No Item Type:\t" + _type);
    }

    public Cloth GetClothInfo(int _hero, CLOTH_INDEX_TYPE _clothType)
    {
        for (int i = clothConfigLst.Count - 1; i >= 0; --i)
        {
            // The hero number becomes its role name for comparison with the row's name, and the
            // suit flag becomes its suit index.
            if (clothConfigLst[i].RoleTypeName.Equals(HeroType.GetNameByType(_hero)) &&
                clothConfigLst[i].SuitIndex == _clothType.GetSuitIndex())
            {
                return clothConfigLst[i];
            }
        }
        throw new Exception("No HeroType Type:\t" + _hero + " with Cloth Type:\t" + _clothType);
    }
}
