/*
 * Holds the table of upgradable items and a persisted first-gem-purchase flag, and tracks how many
 * items the player can afford to upgrade right now. Once BindCurStatisticsInfoShow hooks the gold
 * and gem change events, every currency change recomputes that count, and each recount raises
 * OnCouldUpgradeNumChangeEvent. CouldUpgradeItem is the paying path: it checks the level cap and
 * funds, spends the currency and reports analytics events.
 */
using GameLogicNew;
using GameLogicNew.ItemLogic;
using System;
using System.Collections.Generic;

public class PowerupLogic
{
	private bool isFirstBuyGem;

	private int couldUpgradeItemNumbers;

	public Dictionary<int, ItemInfo> ItemInfoMap;

	/// <summary>
	/// The setter saves and raises the event only when the value actually changes, so assigning the
	/// same value does nothing.
	/// </summary>
	public bool IsFirstBuyGem
	{
		get
		{
			return isFirstBuyGem;
		}
		set
		{
			if (isFirstBuyGem != value)
			{
				isFirstBuyGem = value;
				LocalInfoLogic.m_pIns.SetBool("FirstBuyGem", isFirstBuyGem);
				if (this.OnFirstBuyGemEvent != null)
				{
					this.OnFirstBuyGemEvent(isFirstBuyGem);
				}
			}
		}
	}

	public int CouldUpgradeItemNumbers
	{
		get
		{
			return couldUpgradeItemNumbers;
		}
		// The event fires on every assignment, even with an unchanged value. With the nine mapped
		// items, one GetCouldUpgradeItemNumber call raises it ten times (one reset plus one per
		// item), and only the last call carries the final count.
		private set
		{
			couldUpgradeItemNumbers = value;
			if (this.OnCouldUpgradeNumChangeEvent != null)
			{
				this.OnCouldUpgradeNumChangeEvent(couldUpgradeItemNumbers);
			}
		}
	}

	public event Action<bool> OnFirstBuyGemEvent;

	public event Action<int> OnCouldUpgradeNumChangeEvent;

	private PowerupLogic()
	{
		// The backing field is written directly, bypassing the property, so construction neither
		// saves the value nor raises the event; the saved value then overrides this default, which
		// is also true.
		isFirstBuyGem = true;
		Dictionary<int, ItemInfo> itemInfoMap = new Dictionary<int, ItemInfo>();
		itemInfoMap.Add(ItemType.ICPMagnet, new ItemInfo(ItemType.ICPMagnet, "金币磁铁", ATLAS_TYPE.ITEM_ATLAS, "ICON_Magnet"));
		itemInfoMap.Add(ItemType.ICPDash, new ItemInfo(ItemType.ICPDash, "火箭推进器", ATLAS_TYPE.ITEM_ATLAS, "ICON_Jet rocket"));
		itemInfoMap.Add(ItemType.ICPJump, new ItemInfo(ItemType.ICPJump, "跳高鞋", ATLAS_TYPE.ITEM_ATLAS, "ICON_Power shoes"));
		itemInfoMap.Add(ItemType.IBPlane, new ItemInfo(ItemType.IBPlane, "梦想起航", ATLAS_TYPE.ITEM_ATLAS, "ICON_Start running"));
		itemInfoMap.Add(ItemType.ICPHealHP, new ItemInfo(ItemType.ICPHealHP, "恢复糖浆", ATLAS_TYPE.ITEM_ATLAS, "ICON_Bottle"));
		itemInfoMap.Add(ItemType.ICPPlane, new ItemInfo(ItemType.ICPPlane, "纸飞机", ATLAS_TYPE.ITEM_ATLAS, "ICON_Paper Plane"));
		itemInfoMap.Add(ItemType.IBDash, new ItemInfo(ItemType.IBDash, "极限冲刺", ATLAS_TYPE.ITEM_ATLAS, "ICON_Pusher"));
		itemInfoMap.Add(ItemType.ICPBoxFever, new ItemInfo(ItemType.ICPBoxFever, "百宝箱", ATLAS_TYPE.ITEM_ATLAS, "ICON_Mysterious Chest"));
		itemInfoMap.Add(ItemType.ICPLottery, new ItemInfo(ItemType.ICPLottery, "四叶幸运草", ATLAS_TYPE.OTHER_ATLAS, "ICON_Clover"));
		ItemInfoMap = itemInfoMap;
		CouldUpgradeItemNumbers = 0;
		isFirstBuyGem = LocalInfoLogic.m_pIns.GetBool("FirstBuyGem", true);
	}

	/// <summary>
	/// A read-only check: unlike CouldUpgradeItem it uses the NoPop currency check, spends nothing
	/// and logs nothing.
	/// </summary>
	public bool WhetherCouldUpgradeItem(int _itemType)
	{
		if (ItemClassManager.m_pIns.IsMaxLevel(_itemType))
		{
			return false;
		}
		CurrencyTypeValuePair[] currencyNeed4Upgrade = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(_itemType);
		if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnoughNoPop(currencyNeed4Upgrade))
		{
			return false;
		}
		return true;
	}

	public bool CouldUpgradeItem(int _itemType)
	{
		if (ItemClassManager.m_pIns.IsMaxLevel(_itemType))
		{
			MyDebug.LogError(ItemType.GetNameByType(_itemType) + " has been Max Level!!");
			return false;
		}
		CurrencyTypeValuePair[] currencyNeed4Upgrade = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(_itemType);
		if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(currencyNeed4Upgrade))
		{
			MyDebug.LogError("Currency Not Enough To Upgrade Item: " + ItemType.GetNameByType(_itemType));
			return false;
		}
		GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(currencyNeed4Upgrade);
		// Only the first currency pair's value is reported. The level string is GetCurLevel + 1
		// added as an int before the concatenation, so level 2 is reported as "3".
		int currencyValue = currencyNeed4Upgrade[0].CurrencyValue;
		// The ItemInfoMap indexer throws if _itemType is not one of the mapped items.
		Singleton<CollectManager>.Instance.OnUseItem("金币", currencyValue.ToString(), "升级" + ItemInfoMap[_itemType].ItemName, ItemClassManager.m_pIns.GetCurLevel(_itemType) + 1 + string.Empty);
		Singleton<CollectManager>.Instance.CommonEvent(CollectType.ItemUpgrade, ItemInfoMap[_itemType].ItemName, ItemClassManager.m_pIns.GetCurLevel(_itemType) + 1 + string.Empty);
		return true;
	}

	public int GetCouldUpgradeItemNumber()
	{
		CouldUpgradeItemNumbers = 0;
		foreach (KeyValuePair<int, ItemInfo> itemInfo in ItemInfoMap)
		{
			CouldUpgradeItemNumbers += (WhetherCouldUpgradeItem(itemInfo.Key) ? 1 : 0);
		}
		return CouldUpgradeItemNumbers;
	}

	/// <summary>
	/// Each call adds new handlers, so calling it twice doubles every recount.
	/// </summary>
	public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
	{
		_currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += delegate
		{
			GetCouldUpgradeItemNumber();
		};
		_currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += delegate
		{
			GetCouldUpgradeItemNumber();
		};
	}
}
