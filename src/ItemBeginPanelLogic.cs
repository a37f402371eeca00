/*
 * Controls the pre-run panel. It sets up the three start items, shows gold and gems, opens the
 * powerups shop for topping up, and starts the run. While the panel is enabled, the three
 * BeginItemInShop slots report choices through OnItemUseState. The panel keeps the chosen types in
 * order and shows the description of the latest one. Invoke_StartGame branches on PK mode, either
 * preparing both runners or restoring the normal road, then hands over to the main panel and
 * pushes the pause panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemBeginPanelLogic : BaseWin
{
	[SerializeField] private GameObject goldObj;
	[SerializeField] private GameObject candyObj;
	
#region need adapter 
	[SerializeField] private UISprite BG;
	public static ItemBeginPanelLogic m_pIns = null;
	
	private void Awake()
	{
		// The static instance is set here and never cleared, so the last panel to wake is the one
		// that other code reaches.
		m_pIns = this;
		
		MagicBoxManager.m_pIns.SetMagicBoxEffect(magicBoxEffect);
		
		UIBackgroundFit.AdaptiveBG(BG);
		UIBackgroundFit.AdaptiveCoinGem(goldObj);
		UIBackgroundFit.AdaptiveCoinGem(candyObj);
	}
#endregion
	
	
	public void Invoke_StartGame()
	{
		// Check ResVersion from server when starting the game
		ServerControl.m_pIns.ReCheckVersion();
		
		Singleton<LanternLogic>.Instance.curRuningLanternNums = GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount;
		
		QinZiLogic.m_pIns.QinZiGameStart();
		
		// PK mode sets up the road and both runners before matching their clothes; the rival is
		// found by tag, so it must exist in the scene or the GetComponent chain throws.
		if(Singleton<GameModeControl>.Instance.IsInPKMode())
		{
			PKEntrancePanelLogic.m_pIns.PKSet();
			PKRunningLogic.m_pIns.SetRoadDistance();
			PKRunningLogic.m_pIns.SetRoadNum2Change();
			
			RoleControl.m_pIns.PKGameSet();
			
			RoleControl.m_pIns.PKGameStart();
			
			// Init the clothes of both runners in PK
			Singleton<GameRunningInfo>.Instance.InitPKClothIndex(GameObject.FindGameObjectWithTag(CommonStr.Instance.RivalStr).GetComponent<HeroSuitManager>(), 
				RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>());
		}
		else
		{
			PKRunningLogic.m_pIns.RestoreRoadNum2Change();
			// The progress bar instance may be absent, hence the null check.
			if(PKProgressbar.m_pIns != null)
			{
				PKProgressbar.m_pIns.NonePKInit();
			}
		}
		
		SoundPlayerController.m_pIns.FadeSoundByType(string.Empty);
		// Reset main camera
		CameraController.m_pIns.CharacterPanelRoleResetCamera();
		
		GameUIController.m_pIns._invoke_StartGame();
		
		UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.PAUSE_PANEL);
		
		CharacterManager.m_pIns.HideAll();
		
		MainPanelLogic.m_pIns.InitShow();
		SoundController.m_pIns.PlaySoundByName("Button");
	}
	
	
	// 初始化展示。
	public void InitShow()
	{
		IBMoreHPInShop.Init();
		IBDashInShop.Init();
		IBPlaneInShop.Init();
		
		MagicBoxManager.m_pIns.ShowSetting();
	}
	
	
	// use item states
	private List<int> itemUseStateLst = new List<int>();
	public BeginItemInShop IBMoreHPInShop;
	public BeginItemInShop IBDashInShop;
	public BeginItemInShop IBPlaneInShop;
	[SerializeField] private UILabel itemDesc;
	
	private void OnEnable()
	{
		// Starts from an empty list; because handlers are attached only while enabled, choices
		// made while the panel is hidden are not tracked.
		itemUseStateLst.Clear();
		IBMoreHPInShop.OnItemUseState += onUseItemStateChange;
		IBDashInShop.OnItemUseState += onUseItemStateChange;
		IBPlaneInShop.OnItemUseState += onUseItemStateChange;
	}
	
	private void OnDisable()
	{
		IBMoreHPInShop.OnItemUseState -= onUseItemStateChange;
		IBDashInShop.OnItemUseState -= onUseItemStateChange;
		IBPlaneInShop.OnItemUseState -= onUseItemStateChange;
	}
	
	/// <summary>
	/// Point1: show which item will be used
	/// </summary>
	/// <param name="_curType">_cur type.</param>
	/// <param name="_state">_state.</param>
	private void onUseItemStateChange(int _curType, bool _state)
	{
		if(_state)
		{
			// Types are kept in selection order. Example: choosing HP then Dash shows Dash's text;
			// cancelling Dash shows HP's text again.
			itemUseStateLst.Add(_curType);
		}
		else
		{
			// List.Remove drops only the first match and does nothing if the type is absent, as
			// with the false event a slot sends from Init.
			itemUseStateLst.Remove(_curType);
		}
		
		if(itemUseStateLst.Count > 0)
		{
			ExMethod.SetText(itemDesc, ItemClassManager.m_pIns.GetItemDesc(itemUseStateLst[itemUseStateLst.Count-1]));
		}
		else
		{
			ExMethod.SetText(itemDesc, "点击图标使用道具");
		}
	}
	
	// 展示Coins和Gems
	public UILabel TotalCoinsTxt;
	public UILabel TotalGemsTxt;
	
	// call back when GameRunningData.CurrencyInfoMap inited
	public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
	{
		// The indexer throws if the map has no GOLD or GEM entry.
		ExMethod.SetText(TotalCoinsTxt, _currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
		ExMethod.SetText(TotalGemsTxt, _currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
		
		// Each call adds another pair of handlers, and none are removed here.
		_currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (int _currencyValue) => 
		{
			ExMethod.SetText(TotalCoinsTxt, _currencyValue);
		};
		
		_currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (int _currencyValue) => 
		{
			ExMethod.SetText(TotalGemsTxt, _currencyValue);
		};
	}
	
	
	/// <summary>
	/// Opens the powerups panel showing only the gold option; Invoke_AddCandy does the same for
	/// candy.
	/// </summary>
	public void Invoke_AddCoin()
	{
		UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.ITEMBEGIN_PANEL);
		
		PowerupsPanelLogic.m_pIns.InitShow();
		PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
	}
	
	public void Invoke_AddCandy()
	{
		UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.ITEMBEGIN_PANEL);
		
		PowerupsPanelLogic.m_pIns.InitShow();
		PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
	}
	
	public void Invoke_BringLastPanelIn()
	{
		UILogic.m_pIns.BringLastPanelIn();
	}
	
	// for pre way answer
	public void Invoke_PrewarAnswer()
	{
		MagicBoxManager.m_pIns.Invoke_RandomMB();
	}
	
	
	
	[SerializeField] private GameObject magicBoxEffect;
}
