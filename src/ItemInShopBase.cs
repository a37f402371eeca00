/*
 * Base for shop item views. Init fills the name, description and price labels for CurItemType.
 * couldBuyIPItem checks the purchase price, charges it, and logs the purchase with its gem part.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogicNew.ItemLogic;

public abstract class ItemInShopBase : MonoBehaviour
{
	// should synchronize with magicbox in server.
	public int CurItemType;
	
	// all Currency need to buy this item
	public CurrencyTypeValuePair[] CurrencyNeed;
	
	// icons of Currency that item need
	public List<UISprite> CurrencyIconLst;
	
	// texts of Currency that item need
	public List<UILabel> CurrencyValueLst;
	
	// item name
	public UILabel ItemName;
	
	// item description
	public UILabel ItemDesc;
	
	
	public virtual void Init()
	{
		CurrencyNeed = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(CurItemType);
		
		for (int i = 0; i < CurrencyNeed.Length; i++) 
		{
			// The currency enum value indexes the icon and label lists, so both lists must be
			// ordered by currency type and cover every type used.
			int index = (int)CurrencyNeed[i].CurrencyType;
			
			// A zero or negative price hides the icon and blanks the label; otherwise the label
			// reads like "X5".
			if(CurrencyNeed[i].CurrencyValue <= 0)
			{
				CurrencyIconLst[index].enabled = false;
				CurrencyValueLst[index].SetText(string.Empty);
			}
			else
			{
				CurrencyIconLst[index].enabled = true;
				CurrencyValueLst[index].SetText("X" + CurrencyNeed[i].CurrencyValue);
			}
		}
		
		ItemName.SetText(ItemClassManager.m_pIns.GetItemName(CurItemType));
		ItemDesc.SetText(ItemClassManager.m_pIns.GetItemDesc(CurItemType));
	}
	
	// 知否购买过某道具。
	protected virtual bool couldBuyIPItem(int _itemType, int _itemNum = 1)
	{
		// Despite the name, success charges the currency, so callers must not charge again.
		CurrencyTypeValuePair[] currencyNeed = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_itemType, _itemNum);
		
		if(!ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap, currencyNeed))
		{
			SoundController.m_pIns.PlaySoundByName ("Button");
			return false;
		}
		
		ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, currencyNeed);
		SoundController.m_pIns.PlaySoundByName ("GetProp");
	
		// Holds the gem cost of the first GEM entry, or 0 if there is none.
		int gemCount = 0;
		for (int i = 0; i < currencyNeed.Length; ++i)
		{
			if (currencyNeed[i].CurrencyType == CURRENCY_TYPE.GEM)
			{
				gemCount = currencyNeed[i].CurrencyValue;
				break;
			}
		}
		
		string typeName = ItemType.GetNameByType(_itemType);
		Singleton<CollectManager>.Instance.OnUseItem("棒棒糖", gemCount.ToString(), "游戏中道具_" + typeName, 1 + string.Empty);
		Singleton<CollectManager>.Instance.ItemBuy("游戏中道具_" + typeName);
		return true;
	}
}
