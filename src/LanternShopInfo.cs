using System;
using System.Collections.Generic;

/// <summary>
/// Lazily loads the lantern shop's goods from "CSV/LanternShop" on first lookup and keeps them for
/// the life of the instance.
/// </summary>
public class LanternShopInfo
{
    private IList<LanternShop> _lanternShopLst;
    private IList<LanternShop> lanternShopLst
    {
        get
        {
            if (null == _lanternShopLst)
            {
                _lanternShopLst = CSVTools.LoadAndAnalyse<LanternShop>("CSV/LanternShop");
            }
            return _lanternShopLst;
        }
    }

    public IList<LanternShop> GetLanternShopLst()
    {
        return lanternShopLst;
    }

    public LanternShop GetLanternShopInfo(int _index)
    {
        for (int i = 0; i < lanternShopLst.Count; ++i)
        {
            if (lanternShopLst[i].Index == _index)
            {
                return lanternShopLst[i];
            }
        }
        // Like the other tables, an index missing from the table throws.
        throw new Exception("No LanternShop Index:\t" + _index);
    }

    /// <summary>
    /// What the exchange gives, by reward type, leaving out empty slots. The chip and lantern
    /// numbers of StudyItemType equal those of ChipType; a type given twice adds up.
    /// </summary>
    public IDictionary<ChipType, int> GetGiftMap(int _index)
    {
        LanternShop _item = GetLanternShopInfo(_index);
        IDictionary<ChipType, int> _map = new Dictionary<ChipType, int>();
        addContent(_map, _item.GiftContent1, _item.ContentNum1);
        addContent(_map, (ChipType)_item.GiftContent2, _item.ContentNum2);
        addContent(_map, (ChipType)_item.GiftContent3, _item.ContentNum3);
        return _map;
    }

    private void addContent(IDictionary<ChipType, int> _map, ChipType _type, int _num)
    {
        if (_type == ChipType.None)
        {
            return;
        }
        _map[_type] = _map.GetValueByKey(_type, 0) + _num;
    }
}
