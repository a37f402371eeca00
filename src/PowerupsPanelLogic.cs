/*
 * Drives the shop panel: tabs for props, gold, candy and packages, plus currency labels, pay boxes
 * and hero gift packs. Awake caches each tab's button and scroll view, registers close tweens and
 * layout fitting, and passes itself to GameRunningData. OnEnable refreshes the month pack, the pay
 * boxes and the gift packs, and subscribes to PowerupLogic's first-purchase event until the panel
 * is disabled. ShowOneOptionItem is the one tab switch that the card and add buttons go through,
 * and it also syncs the first-purchase double-gem markers. Purchases go to PayManager and
 * PopPackageLogic.
 */
using GameLogicNew;
using GameLogicNew.RoleLogicNew;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerupsPanelLogic : BaseWin
{
	private static PowerupsPanelLogic _pIns = null;

	[SerializeField]
	private GameObject CandyObj;

	[SerializeField]
	private GameObject GoldObj;

	[SerializeField]
	private UISprite BG;

	public GameObject MonthPackageBtn;

	public GameObject HasbuyMonthPackage;

	[SerializeField]
	private UIPlayTween[] forceColseTweenArr;

	[SerializeField]
	private GameObject freshRoot;

	[SerializeField]
	private List<UpgradeItemInShop> itemInShopLst;

	public UILabel TotalCoinsTxt;

	public UILabel TotalGemsTxt;

	public GameObject[] OptionItems;

	private UIScrollView[] OptionItemScrollViews;

	public UISprite[] OptionCards;

	private UIButton[] optionCardBtns;

	public GameObject[] OptionNamesLabel;

	public GameObject[] OptionNamesPic;

	public GameObject SuperValuePackage;

	public GameObject AllHeroPackage;

	public UIGrid Grid_Obj;

	private FirstBuyGemDoubleTip _firstBuyGemDoubleTipObj;

	public GameObject[] FirstBuyGemDoubleAd;

	public UISprite ShopBg_Pic;

	public GameObject VerticalScrollBarObj;

	public GameObject[] ShowFirstDoubleObj;

	public GameObject[] HaveBuyFirstDoubleObj;

	public UIScrollView ScrollView;

	public GameObject[] ExchangeBtns;

	public UILabel[] CandyRMBNumber;

	public UILabel SuperPackageRMBNumber;

	[SerializeField]
	private PayBoxView goldPayBoxView;

	[SerializeField]
	private PayBoxView gemPayBoxView;

	[SerializeField]
	private GameObject IronFacePackageObj;

	[SerializeField]
	private GameObject GoddesPackageObj;

	[SerializeField]
	private GameObject MrRightPackageObj;

	[SerializeField]
	private GameObject moreObj;

	/// <summary>
	/// With no instance yet, the getter asks UILogic to register the panel and then returns
	/// whatever _pIns holds; only this class's Awake ever assigns it.
	/// </summary>
	public static PowerupsPanelLogic m_pIns
	{
		get
		{
			if (_pIns == null)
			{
				UILogic.m_pIns.RegistPanel(PANEL_NAME.POWERUPS_PANEL);
			}
			return _pIns;
		}
		private set
		{
			_pIns = value;
		}
	}

	private void Awake()
	{
		m_pIns = this;
		init();
		// Empty tween slots are skipped; the others are handed to InitPanelData so it can
		// force-close them.
		for (int i = 0; i < forceColseTweenArr.Length; i++)
		{
			if (forceColseTweenArr[i] != null)
			{
				Singleton<InitPanelData>.Instance.RegistTween(forceColseTweenArr[i]);
			}
		}
		UIBackgroundFit.AdaptiveCoinGem(GoldObj);
		UIBackgroundFit.AdaptiveCoinGem(CandyObj);
		UIBackgroundFit.AdaptiveBG(BG);
		GameRunningData.m_pIns.RegistPowerups(this);
		judgmentSystemAndUpdateShow();
	}

	private void OnEnable()
	{
		// A value of 1 shows the bought marker; any other value shows the buy button.
		initMonthPackageBtn(PopPackageLogic.m_pIns.HaveBuyMonthPackage);
		goldPayBoxView.Init();
		gemPayBoxView.Init();
		UpdatePackageShow();
		// Subscribing here and unsubscribing in OnDisable keeps the handler from running while the
		// panel is hidden, and from stacking up across re-enables.
		Singleton<PowerupLogic>.Instance.OnFirstBuyGemEvent += onFirstBuyGemEventHandler;
	}

	private void OnDisable()
	{
		Singleton<PowerupLogic>.Instance.OnFirstBuyGemEvent -= onFirstBuyGemEventHandler;
	}

	private void onFirstBuyGemEventHandler(bool _state)
	{
		refreshFirstBuyGem(_state);
	}

	/// <summary>
	/// True shows the double-gem ads and the first-purchase markers; false hides the ads and shows
	/// the bought markers. HaveBuyFirstDoubleObj is indexed by ShowFirstDoubleObj's length, so it
	/// needs at least that many entries.
	/// </summary>
	private void refreshFirstBuyGem(bool _state)
	{
		if (_state)
		{
			CloseDoubleAdPanel(true);
			for (int i = 0; i < ShowFirstDoubleObj.Length; i++)
			{
				ShowFirstDoubleObj[i].SetActive(true);
				HaveBuyFirstDoubleObj[i].SetActive(false);
			}
		}
		else
		{
			CloseDoubleAdPanel(false);
			for (int j = 0; j < ShowFirstDoubleObj.Length; j++)
			{
				ShowFirstDoubleObj[j].SetActive(false);
				HaveBuyFirstDoubleObj[j].SetActive(true);
			}
		}
	}

	private void initMonthPackageBtn(int _haveBuyMonthPackage)
	{
		MonthPackageBtn.SetActive(false);
		HasbuyMonthPackage.SetActive(false);
		if (_haveBuyMonthPackage == 1)
		{
			HasbuyMonthPackage.SetActive(true);
		}
		else
		{
			MonthPackageBtn.SetActive(true);
		}
	}

	public void InitShow()
	{
		for (int i = 0; i < itemInShopLst.Count; i++)
		{
			itemInShopLst[i].Init();
		}
	}

	public void CouldUpgradeItemNumber()
	{
		for (int i = 0; i < itemInShopLst.Count; i++)
		{
			itemInShopLst[i].WhetherCouldUpgradeItem();
		}
	}

	/// <summary>
	/// Returns false without spending when funds are short; otherwise it spends the currency first
	/// and then plays the level-up sound.
	/// </summary>
	private bool couldBuyIBItem(int _itemType, int _itemNum = 1)
	{
		CurrencyTypeValuePair[] currencyNeed4Purchase = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_itemType, _itemNum);
		if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(currencyNeed4Purchase))
		{
			MyDebug.LogError("Currency Not Enough To Buy " + _itemNum + " Item(s)");
			return false;
		}
		GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(currencyNeed4Purchase);
		SoundController.m_pIns.PlaySoundByName("LevelUp");
		return true;
	}

	/// <summary>
	/// The labels are set once from the current values, and then kept up to date by the handlers;
	/// each call adds another pair of handlers.
	/// </summary>
	public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
	{
		TotalCoinsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
		TotalGemsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
		_currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += delegate(int _currencyValue)
		{
			TotalCoinsTxt.SetText(_currencyValue);
			CouldUpgradeItemNumber();
		};
		_currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += delegate(int _currencyValue)
		{
			TotalGemsTxt.SetText(_currencyValue);
			CouldUpgradeItemNumber();
		};
	}

	private void init()
	{
		// Needs a TweenPosition on this same object; when it finishes, PopPackageLogic refreshes
		// the freshRoot content.
		EventDelegate.Add(GetComponent<TweenPosition>().onFinished, delegate
		{
			PopPackageLogic.m_pIns.CallBack_RefreshUI(freshRoot);
		});
		// The button and scroll-view arrays run parallel to OptionCards and OptionItems.
		// ShowOneOptionItem indexes OptionNamesPic, OptionNamesLabel and OptionCards with the same
		// index, so each needs at least OptionItems.Length entries.
		optionCardBtns = new UIButton[OptionCards.Length];
		for (int i = 0; i < optionCardBtns.Length; i++)
		{
			optionCardBtns[i] = OptionCards[i].gameObject.GetComponent<UIButton>();
		}
		OptionItemScrollViews = new UIScrollView[OptionItems.Length];
		for (int j = 0; j < OptionItemScrollViews.Length; j++)
		{
			OptionItemScrollViews[j] = OptionItems[j].gameObject.GetComponent<UIScrollView>();
		}
	}

	public void Invoke_PeopCard()
	{
		CouldUpgradeItemNumber();
		ShowOneOptionItem(OptionItem.Prop);
	}

	public void Invoke_CoinCard()
	{
		ShowOneOptionItem(OptionItem.Gold);
	}

	public void Invoke_CandyCard()
	{
		ShowOneOptionItem(OptionItem.Candy);
	}

	public void Invoke_PackageCard()
	{
		RefreshShopPackage();
		ShowOneOptionItem(OptionItem.Package);
	}

	public void RefreshShopPackage()
	{
	}

	/// <summary>
	/// Registered through PopPackageLogic on first access and cached afterwards.
	/// </summary>
	private FirstBuyGemDoubleTip firstBuyGemDoubleTipObj
	{
		get
		{
			if (null == _firstBuyGemDoubleTipObj)
			{
				_firstBuyGemDoubleTipObj = PopPackageLogic.m_pIns.RegistTip<FirstBuyGemDoubleTip>("FirstBuyGemDoubleTip");
			}
			return _firstBuyGemDoubleTipObj;
		}
	}

	public void SetFirstBuyGemDoubleTipShow(bool _state)
	{
		firstBuyGemDoubleTipObj.Show(_state);
	}

	public void ShowOneOptionItem(OptionItem option)
	{
		// While the tutorial is enabled, switching tabs is blocked except at LV_2 dialog 5; with
		// the tutorial disabled, every switch passes.
		if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2 && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 5)
		{
		}
		else
		{
			if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
			{
				return;
			}
		}
		for (int i = 0; i < OptionItems.Length; i++)
		{
			OptionItems[i].SetActive(false);
			OptionNamesPic[i].SetActive(false);
			OptionNamesLabel[i].SetActive(true);
			OptionCards[i].spriteName = "UI_Up";
			optionCardBtns[i].normalSprite = "UI_Up";
		}
		// The enum's integer value picks the slot, so the OptionItem order must match the order of
		// the arrays.
		int index = (int)option;
		OptionItems[index].SetActive(true);
		OptionNamesPic[index].SetActive(true);
		OptionNamesLabel[index].SetActive(false);
		OptionCards[index].spriteName = "UI_Down";
		optionCardBtns[index].normalSprite = "UI_Down";
		OptionItemScrollViews[index].verticalScrollBar.value = 0f;
		SoundController.m_pIns.PlaySoundByName("Button");
		// The double-gem tip opens only on the candy tab while the first purchase is still
		// pending; it is not closed here on other tabs.
		if (Singleton<PowerupLogic>.Instance.IsFirstBuyGem && option == OptionItem.Candy)
		{
			firstBuyGemDoubleTipObj.Show(true);
		}
		refreshFirstBuyGem(Singleton<PowerupLogic>.Instance.IsFirstBuyGem);
		if (option == OptionItem.Prop)
		{
			PopPackageLogic.m_pIns.ShowCurVipTipInfo(VipBuffType.PropExTime);
		}
		else
		{
			PopPackageLogic.m_pIns.VipLevelInfpLittlePanel.SetActive(false);
		}
		// Every tab starts from the default background (height 665 at y -18, scroll bar hidden);
		// only Prop switches to 566 at y 29.8 and shows the bar.
		ShopBg_Pic.height = 665;
		ShopBg_Pic.transform.localPosition = new Vector3(-1f, -18f, 0f);
		VerticalScrollBarObj.SetActive(false);
		if (option == OptionItem.Prop)
		{
			ShopBg_Pic.height = 566;
			ShopBg_Pic.transform.localPosition = new Vector3(-1f, 29.8f, 0f);
			VerticalScrollBarObj.SetActive(true);
		}
	}

	/// <summary>
	/// The default false hides the ad objects; true shows them.
	/// </summary>
	public void CloseDoubleAdPanel(bool _state = false)
	{
		for (int i = 0; i < FirstBuyGemDoubleAd.Length; i++)
		{
			FirstBuyGemDoubleAd[i].SetActive(_state);
		}
	}

	public void Invoke_AddCoin()
	{
		ShowOneOptionItem(OptionItem.Gold);
	}

	public void Invoke_AddCandy()
	{
		ShowOneOptionItem(OptionItem.Candy);
	}

	public void BanScrollBar()
	{
		ScrollView.enabled = false;
	}

	public void ResetScrollBar()
	{
		ScrollView.enabled = true;
	}

	public void Invoke_CoinsExchange(GameObject Obj)
	{
		// The clicked button's position in ExchangeBtns picks the exchange tier; a button missing
		// from the array gives -1, which is passed on unchanged.
		PopPackageLogic.m_pIns.GemExchangeCoin(Array.IndexOf(ExchangeBtns, Obj));
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	public void Invoke_BuyCandy1()
	{
		PayManager.m_pIns.Invoke_BuyCandy1();
	}

	public void Invoke_BuyCandy2()
	{
		PayManager.m_pIns.Invoke_BuyCandy2();
	}

	public void Invoke_BuyCandy3()
	{
		PayManager.m_pIns.Invoke_BuyCandy3();
	}

	public void Invoke_BuyCandy4()
	{
		PayManager.m_pIns.Invoke_BuyCandy4();
	}

	public void Invoke_Return()
	{
		// During the tutorial, Return is ignored while the magnet tip state is false or the plane
		// tip state is true.
		if (Singleton<TutorialControl>.Instance.IsTutorialEnable && (!Singleton<UpgradeTutorial>.Instance.ICPMagnetTutorialTipState || Singleton<UpgradeTutorial>.Instance.IBPlaneTutorialTipState))
		{
			return;
		}
		UILogic.m_pIns.BringLastPanelIn();
	}

	private void judgmentSystemAndUpdateShow()
	{
	}

	public void UpdatePackageShow()
	{
		int packCount = 0;
		// A gift pack shows only when its hero is unlocked and the gift is enabled; packCount counts
		// visible packs.
		if (GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.IronFaceMan].RoleRunningInfoObj.HeroState == HeroState.Unlocked && Singleton<RoleGiftManager>.Instance.EnableIronFaceGift != EnableRoleGiftType.NONE)
		{
			IronFacePackageObj.SetActive(true);
			packCount++;
		}
		else
		{
			IronFacePackageObj.SetActive(false);
		}
		if (GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.BHMother].RoleRunningInfoObj.HeroState == HeroState.Unlocked && Singleton<RoleGiftManager>.Instance.EnableGodnessGift != EnableRoleGiftType.NONE)
		{
			GoddesPackageObj.SetActive(true);
			packCount++;
		}
		else
		{
			GoddesPackageObj.SetActive(false);
		}
		if (GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.BHFather].RoleRunningInfoObj.HeroState == HeroState.Unlocked && Singleton<RoleGiftManager>.Instance.EnableGodGift != EnableRoleGiftType.NONE)
		{
			MrRightPackageObj.SetActive(true);
			packCount++;
		}
		else
		{
			MrRightPackageObj.SetActive(false);
		}
		// Re-enabling the grid and asking for an immediate reposition makes it lay out again the
		// packs just shown or hidden. For example, two visible packs give packCount 2 and hide
		// moreObj.
		Grid_Obj.enabled = true;
		Grid_Obj.repositionNow = true;
		moreObj.SetActive(packCount == 0);
	}

	public void Invoke_BuyMrRightPackage()
	{
		PayManager.m_pIns.Invoke_BuyMrRightPackage();
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	public void Invoke_BuyGoddesPackage()
	{
		PayManager.m_pIns.Invoke_BuyGoddesPackage();
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	public void Invoke_BuyIronFacePackage()
	{
		// The iron-face pack goes through PayManager's Invoke_BuyIronMan.
		PayManager.m_pIns.Invoke_BuyIronMan();
		SoundController.m_pIns.PlaySoundByName("Button");
	}
}
