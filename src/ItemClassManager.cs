using System.Collections.Generic;
using UnityEngine;
using GameLogicNew.ItemLogic;

/// <summary>
/// Scene script for the power-up items: their levels and prices (CSV/ItemConfig) and the player's
/// levels and stock.
/// </summary>
public class ItemClassManager : MonoBehaviour
{
    public static ItemClassManager m_pIns = null;

    public ItemConfigInfo ItemConfigObj { get; private set; }
    public ItemRunningInfo ItemRunningObj { get; private set; }

    void Awake()
    {
        m_pIns = this;
        ItemConfigObj = new ItemConfigInfo(CSVTools.LoadAndAnalyse<ItemInfoAdvance>("CSV/ItemConfig"));
        ItemRunningObj = new ItemRunningInfo(ItemConfigObj.ItemConfigMap.Keys);
    }

    private ItemInfoAdvance getLevelInfo(int _itemType, int _level)
    {
        return (ItemInfoAdvance)ItemConfigObj.ItemConfigMap[_itemType][_level];
    }

    private ItemInfoAdvance getCurLevelInfo(int _itemType)
    {
        return getLevelInfo(_itemType, GetCurLevel(_itemType));
    }

    public int GetCurLevel(int _itemType)
    {
        return ItemRunningObj.ItemTypeLevelMap[_itemType];
    }

    public int GetMaxLevel(int _itemType)
    {
        return ItemConfigObj.ItemConfigMap[_itemType].Count - 1;
    }

    public bool IsMaxLevel(int _itemType)
    {
        return GetCurLevel(_itemType) >= GetMaxLevel(_itemType);
    }

    public string GetItemName(int _itemType)
    {
        return getCurLevelInfo(_itemType).ItemName;
    }

    public string GetItemDesc(int _itemType)
    {
        return getCurLevelInfo(_itemType).ItemDesc;
    }

    /// <summary>
    /// The price of _itemNum items: gems and gold.
    /// </summary>
    public CurrencyTypeValuePair[] GetCurrencyNeed4Purchase(int _itemType, int _itemNum = 1)
    {
        ItemInfoAdvance info = getCurLevelInfo(_itemType);
        return new CurrencyTypeValuePair[]
        {
            new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, info.PurchaseGem * _itemNum),
            new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, info.PurchaseGold * _itemNum),
        };
    }

    /// <summary>
    /// The price of the next level: gold first, then gems; nothing to pay at the max level.
    /// </summary>
    public CurrencyTypeValuePair[] GetCurrencyNeed4Upgrade(int _itemType)
    {
        int gold = 0, gem = 0;
        if (!IsMaxLevel(_itemType))
        {
            ItemInfoAdvance next = getLevelInfo(_itemType, GetCurLevel(_itemType) + 1);
            gold = next.UpgradeGold;
            gem = next.UpgradeGem;
        }
        return new CurrencyTypeValuePair[]
        {
            new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, gold),
            new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, gem),
        };
    }

    public void UpgradeItem(int _itemType)
    {
        if (IsMaxLevel(_itemType))
            return;
        ItemRunningObj.SetLevel(_itemType, GetCurLevel(_itemType) + 1);
    }

    public int GetItemSurplusNumber(int _itemType)
    {
        return ItemRunningObj.ItemCountMap[_itemType];
    }

    /// <summary>
    /// True when the stock is at the item's MaxCount, so no more can be bought.
    /// </summary>
    public bool IsMaxCount(int _itemType)
    {
        return GetItemSurplusNumber(_itemType) >= getCurLevelInfo(_itemType).MaxCount;
    }

    /// <summary>
    /// Adds _count items to the stock (a negative count takes them out). False, and nothing changes,
    /// when the stock would go below 0 or, unless _ignoreMax, above the item's MaxCount.
    /// </summary>
    public bool GetItem(int _itemType, int _count, bool _ignoreMax)
    {
        int newCount = GetItemSurplusNumber(_itemType) + _count;
        if (newCount < 0 || (!_ignoreMax && newCount > getCurLevelInfo(_itemType).MaxCount))
            return false;
        ItemRunningObj.SetCount(_itemType, newCount);
        return true;
    }
}
