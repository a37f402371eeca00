/*
 * Drives one pre-run item slot. A tap toggles whether the item will be used when the run starts,
 * and buys one with currency if the stock is empty. Each assignment of the use flag is broadcast
 * through OnItemUseState to whichever panel listens. Update redraws the stock count only when it
 * changes, switching between the count badge and the add icon. The run side reads IsItemUse, which
 * both reports the choice and clears it.
 */
using UnityEngine;
using System;

public class BeginItemInShop : ItemInShopBase 
{
	public UILabel SurplusNumber;
	
	[SerializeField] private UISprite bgSprite;
	[SerializeField] private UISprite addSprite;
	
	private UIButton _bgBtn;
	/// <summary>
	/// Looked up from bgSprite on first access and cached after that.
	/// </summary>
	private UIButton bgBtn
	{
		get
		{
			if(null == _bgBtn)
			{
				_bgBtn = bgSprite.GetComponent<UIButton>();
			}
			return _bgBtn;
		}
		
	}
	
	// for item use condition
	public Action<int, bool> OnItemUseState;
	
	private bool useThisItem;
	public bool UseThisItem
	{
		get
		{
			return useThisItem;
		}
		
		// The sprites change only when the value really changes, but OnItemUseState fires on every
		// assignment, including false-to-false from Init.
		private set
		{
			if(useThisItem != value)
			{
				useThisItem = value;
				bgSprite.SetSpriteDynamicMax(ATLAS_TYPE.NONE, useThisItem ? "UI_Check box" : "UI_Ordinary frame", 93);
				// Setting the button's normal sprite as well keeps NGUI's button from restoring
				// the old frame when it returns to its normal state.
				bgBtn.normalSprite = useThisItem ? "UI_Check box" : "UI_Ordinary frame";
			}
		
			// fire
			if(OnItemUseState != null)
			{
				OnItemUseState(CurItemType, useThisItem);
			}	
		}
	}
	
	// 重置item的状态
	public override void Init()
	{
		base.Init();
		ItemDesc.SetText("点击图标使用道具");
		UseThisItem = false;
	}
	
	public virtual void Invoke_UseBeginItem()
	{
		// A second tap only cancels the choice; an item bought by the first tap stays in stock.
		if(UseThisItem)
		{
			UseThisItem = false;
			return;
		}
		
		// can use
		if(ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType) > 0)
		{
			UseThisItem = true;
		}
		else 
		{
			// With none in stock, couldBuyIPItem charges the price first, and only then is one
			// item added.
			if(couldBuyIPItem(CurItemType))
			{
				UseThisItem = true;
			
				// buy
				ItemClassManager.m_pIns.GetItem(CurItemType, 1, false);
			}
		}
	}
	
	// 购买
	public virtual void Invoke_BuyBeginItem()
	{
		// buy: the stock takes it before it is paid for, so a full stock costs nothing
		if(!ItemClassManager.m_pIns.GetItem(CurItemType, 1, false))
		{
			MyDebug.LogError("Item count has been Max!!");
		}
		else if(!couldBuyIPItem(CurItemType))
		{
			ItemClassManager.m_pIns.GetItem(CurItemType, -1, false);
		}
	}
	
	protected override bool couldBuyIPItem(int _itemType, int _itemNum = 1)
	{
		CurrencyTypeValuePair[] currencyNeed = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_itemType, _itemNum);
		
		if(!ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap, currencyNeed))
		{
			SoundController.m_pIns.PlaySoundByName ("Button");
			return false;
		}
		
		ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, currencyNeed);
		SoundController.m_pIns.PlaySoundByName ("GetProp");
		
		int gemCount = 0;
		for (int i = 0; i < currencyNeed.Length; ++i)
		{
			if (currencyNeed[i].CurrencyType == CURRENCY_TYPE.GEM)
			{
				gemCount = currencyNeed[i].CurrencyValue;
				break;
			}
		}
		
		
		Singleton<CollectManager>.Instance.ItemCollect(CurItemType, gemCount, _itemNum);
		
		return true;
	}
	
	/// <summary>
	/// Starts at -1 so the first Update draws the label and badge.
	/// </summary>
	private int lastCount = -1;
	
	private void Update()
	{
		int newCount = ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);
		if(lastCount != newCount)
		{
			lastCount = newCount;
			SurplusNumber.SetText(newCount);
			
			addSprite.gameObject.SetActive(newCount == 0);
			SurplusNumber.transform.parent.gameObject.SetActive(newCount != 0);
		}
	}
	
	// do remember to reset item state when game over outside
	public bool IsItemUse
	{
		// Reading consumes the choice: true comes back once, then the flag is false and
		// OnItemUseState fires with false.
		get
		{
			if(UseThisItem)
			{
				UseThisItem = false;
				return true;
			}
			
			return false;
		}
	}
}
