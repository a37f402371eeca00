/*
 * Turns a suit into the list of accessory names it shows. Rows of the CSV/ClothPendentInfo table
 * are loaded once on first use, one row is found by chip type, and its eighteen name columns are
 * filtered into a new list. The hero-plus-suit overload first asks ClothInfo for the suit's chip
 * type, so a suit only resolves when both tables know that chip type.
 */
using System;
using System.Collections.Generic;

public class ClothPendentInfoManager
{
    private IList<ClothPendentInfo> _clothPendentInfoLst;
    private IList<ClothPendentInfo> clothPendentInfoLst
    {
        get
        {
            if (null == _clothPendentInfoLst)
            {
                _clothPendentInfoLst = CSVTools.LoadAndAnalyse<ClothPendentInfo>("CSV/ClothPendentInfo");
            }
            return _clothPendentInfoLst;
        }
    }
    /// <summary>
    /// Searches from the last row backward, so a later row with the same chip type wins; throws
    /// when none matches, which makes both public overloads throw too.
    /// </summary>
    private ClothPendentInfo getClothPendentInfo(ChipType _type)
    {
        for (int i = clothPendentInfoLst.Count - 1; i >= 0; --i)
        {
            if (clothPendentInfoLst[i].ClothType == _type)
            {
                return clothPendentInfoLst[i];
            }
        }
        throw new Exception("No Item Type:\t" + _type);
    }

    public IList<string> GetClothPendentSprList(ChipType _type)
    {
        // A new list is built on every call, so callers may change it freely.
        IList<string> _retList = new List<string>();

        ClothPendentInfo _info = getClothPendentInfo(_type);
        // Cells that are null, empty or just a carriage return are skipped; any other text is
        // added unchanged, surrounding whitespace included, which is why HeroSuitManager trims
        // each name. Columns are read in order 1 to 18 and gaps close up: with only columns 2 and
        // 5 filled, the result holds those two names, column 2 first.
        if (!string.IsNullOrEmpty(_info.PendentInfo1)
            && !_info.PendentInfo1.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo1);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo2)
            && !_info.PendentInfo2.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo2);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo3)
            && !_info.PendentInfo3.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo3);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo4)
            && !_info.PendentInfo4.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo4);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo5)
            && !_info.PendentInfo5.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo5);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo6)
            && !_info.PendentInfo6.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo6);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo7)
            && !_info.PendentInfo7.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo7);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo8)
            && !_info.PendentInfo8.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo8);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo9)
            && !_info.PendentInfo9.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo9);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo10)
            && !_info.PendentInfo10.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo10);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo11)
            && !_info.PendentInfo11.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo11);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo12)
            && !_info.PendentInfo12.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo12);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo13)
            && !_info.PendentInfo13.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo13);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo14)
            && !_info.PendentInfo14.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo14);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo15)
            && !_info.PendentInfo15.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo15);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo16)
            && !_info.PendentInfo16.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo16);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo17)
            && !_info.PendentInfo17.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo17);
        }
        if (!string.IsNullOrEmpty(_info.PendentInfo18)
            && !_info.PendentInfo18.Equals("\r"))
        {
            _retList.Add(_info.PendentInfo18);
        }

        return _retList;
    }

    /// <summary>
    /// The chip type comes from ClothInfo's hero-and-suit lookup; if that throws, no pendent lookup
    /// happens.
    /// </summary>
    public IList<string> GetClothPendentSprList(int _role, CLOTH_INDEX_TYPE _clothType)
    {
        ChipType _type = Singleton<ClothInfo>.Instance.GetClothInfo(_role, _clothType).ClothType;
        return GetClothPendentSprList(_type);
    }
}
