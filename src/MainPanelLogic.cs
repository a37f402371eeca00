using UnityEngine;
using GameLogicNew.ItemLogic;

/// <summary>
/// The in-run panel: score, distance and coins of the run, the distance tips, the in-run item
/// buttons (dash, shield, heal), the lock button of the next hero to unlock, the revive offer and
/// the PK result.
/// </summary>
public class MainPanelLogic : BaseWin
{
	public static MainPanelLogic m_pIns = null;

	private void Awake()
	{
		m_pIns = this;
	}

#region in setting
	public UILabel ScoreTxt;
	public UILabel DistanceTxt;
	public UILabel CoinTxt;

	public GameObject DistanceTipObj;
	public UILabel DistanceTipTxt;

	// in-run items: ItemType.ICPDash, ICPShield, ICPHealHP
	public GameObject ItemBtnRoot;
	public ItemInMainPanelShop IPDashInShop;
	public ItemInMainPanelShop IPShieldInShop;
	public ItemInMainPanelShop IPHealHPInShop;
	public UILabel IPDashNumTxt;
	public UILabel IPShieldNumTxt;
	public UILabel IPHealHPNumTxt;

	public PKProgressbar PKBar;

	// revive offer
	public GameObject ResurrectTipObj;
	public UILabel ResurrectDescTxt;
	public UILabel ResurrectCountDownTxt;
	public GameObject ResurrectNoBtn;
	public GameObject SuperResurrectBtn;

	// PK result
	public GameObject PKGameOverObj;
	public UISprite PKGameOverSpr;
	public UILabel PKGameOverTxt;

	// the next hero to unlock
	public GameObject LockBtnObj;
	public UISprite LockRoleIcon;
#endregion

	// Seconds the revive offer waits before the run ends.
	public float ResurrectWaitTime = 5f;
	// Seconds a distance tip stays.
	public float DistanceTipTime = 2f;

	/// <summary>
	/// The score shown so far; it climbs to the run's score a step each frame. Set to 0 when a run
	/// starts.
	/// </summary>
	[HideInInspector]
	public int SumDeltaScore;

	// the revive offer is a VIP free revive
	[HideInInspector]
	public bool b_mIsVipRelive;

	// an in-run item tap waits for candy to be bought (1 dash, 2 shield, else heal)
	[HideInInspector]
	public bool buyItem;
	[HideInInspector]
	public int buyItemIndex;

	/// <summary>
	/// The revive offer must be taken (tutorial revive): no countdown, no refusal, no VIP tip.
	/// </summary>
	public bool IsForceRevive { get; private set; }

	private float resurrectTimer;
	private float distanceTipTimer;
	private int curUnlockRole = -1;
	private bool pkWin;
	private bool pkChampion;

	/// <summary>
	/// Called every frame by GameUIController, paused or not: the score, distance and coin labels,
	/// the item buttons' effect and cooldown, the distance tip and the revive countdown.
	/// </summary>
	public void DriveUpdate()
	{
		CurStatistics _info = RoleRunLogic.m_pIns.CurStatisticsInfo;
		if (SumDeltaScore < _info.Score)
		{
			SumDeltaScore += Mathf.Max(1, (_info.Score - SumDeltaScore) / 4);
		}
		else
		{
			SumDeltaScore = _info.Score;
		}
		ScoreTxt.SetText(SumDeltaScore);
		DistanceTxt.SetText(_info.Length);
		CoinTxt.SetText(_info.Gold);

		IPDashInShop.CallUpdate();
		IPShieldInShop.CallUpdate();
		IPHealHPInShop.CallUpdate();

		if (distanceTipTimer > 0)
		{
			distanceTipTimer -= Time.deltaTime;
			if (distanceTipTimer <= 0)
			{
				DistanceTipObj.SetActive(false);
			}
		}

		// The offer counts in real time: the run is paused under it.
		if (resurrectTimer > 0)
		{
			resurrectTimer -= Time.unscaledDeltaTime;
			ResurrectCountDownTxt.SetText(Mathf.CeilToInt(Mathf.Max(0, resurrectTimer)));
			if (resurrectTimer <= 0)
			{
				Invoke_ResurrectNo();
			}
		}
	}

	/// <summary>
	/// Before a run is built: the labels start from zero and the PK bar shows only in PK mode.
	/// </summary>
	public void PreInit()
	{
		SumDeltaScore = 0;
		ScoreTxt.SetText(0);
		DistanceTxt.SetText(0);
		CoinTxt.SetText(0);
		PKBar.gameObject.SetActive(Singleton<GameModeControl>.Instance.IsInPKMode());
	}

	/// <summary>
	/// A run starts or is reset: the tips close and the revive state clears.
	/// </summary>
	public void GameStart()
	{
		DistanceTipObj.SetActive(false);
		distanceTipTimer = 0;
		closeResurrectTip();
		b_mIsVipRelive = false;
		PKGameOverObj.SetActive(false);
	}

	/// <summary>
	/// The item buttons start the run with prices, no cooldown and no effect running.
	/// </summary>
	public void InitItemBtn()
	{
		initItemBtn(IPDashInShop);
		initItemBtn(IPShieldInShop);
		initItemBtn(IPHealHPInShop);
		surplusNumberInit();
	}

	private void initItemBtn(ItemInMainPanelShop _shop)
	{
		_shop.Init();
		_shop.ResetProgress();
		_shop.ResetEffectProgress();
	}

	/// <summary>
	/// The panel is brought in for a run: item buttons (none in the tutorial), their counts and the
	/// lock button.
	/// </summary>
	public void InitShow()
	{
		ItemBtnRoot.SetActive(!Singleton<TutorialControl>.Instance.IsTutorialEnable);
		surplusNumberInit();
		RefreshLockBtn();
	}

	/// <summary>
	/// The count left of each in-run item.
	/// </summary>
	public void surplusNumberInit()
	{
		IPDashNumTxt.SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(IPDashInShop.CurItemType));
		IPShieldNumTxt.SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(IPShieldInShop.CurItemType));
		IPHealHPNumTxt.SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(IPHealHPInShop.CurItemType));
	}

	/// <summary>
	/// A milestone reached: "N米" for DistanceTipTime seconds.
	/// </summary>
	public void ShowDistanceTips(int _distance)
	{
		DistanceTipObj.SetActive(true);
		DistanceTipTxt.SetText(_distance + "米");
		distanceTipTimer = DistanceTipTime;
	}

	/// <summary>
	/// The pause button: the run stops and the pause panel, pushed when the run began, comes back.
	/// Nothing while the run is already stopped (death, revive offer, countdown).
	/// </summary>
	public void Invoke_PauseGame()
	{
		if (GameUIController.m_pIns.m_PauseGame)
		{
			return;
		}
		GameUIController.m_pIns.PauseGame(true);
		// the menu UI comes back with the pause panel (Invoke_BackToGame closes it again)
		UILogic.m_pIns.GameEndOpenUI();
		UILogic.m_pIns.BringLastPanelIn();
		SoundController.m_pIns.PlaySoundByName("Button");
	}

#region in-run items
	public void Invoke_BuyIPDash()
	{
		useItem(IPDashInShop, 1);
	}

	public void Invoke_BuyIPShield()
	{
		useItem(IPShieldInShop, 2);
	}

	public void Invoke_BuyIPHealHP()
	{
		useItem(IPHealHPInShop, 3);
	}

	/// <summary>
	/// A tap uses one item; with none left it buys one first. Short of candy, the not-enough
	/// dialog opens and the tap is kept in buyItem/buyItemIndex, which PopPackageLogic repeats
	/// once candy has been bought. Nothing happens during the item's cooldown.
	/// </summary>
	private void useItem(ItemInMainPanelShop _shop, int _index)
	{
		if (_shop.BInCD)
		{
			return;
		}

		if (ItemClassManager.m_pIns.GetItemSurplusNumber(_shop.CurItemType) <= 0)
		{
			CurrencyTypeValuePair[] _need = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_shop.CurItemType, 1);
			for (int i = 0; i < _need.Length; i++)
			{
				if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(_need[i]))
				{
					buyItem = true;
					buyItemIndex = _index;
					return;
				}
			}
			_shop.Invoke_BuyBeginItem();
		}

		_shop.UseBeginItem();
		surplusNumberInit();
	}
#endregion

#region lock button
	/// <summary>
	/// The hero being unlocked from this panel, or -1.
	/// </summary>
	public int GetCurUnlockRole()
	{
		return curUnlockRole;
	}

	/// <summary>
	/// The lock button shows the first hero not owned yet, and hides when all are owned. A hero
	/// being unlocked from here is dropped once owned.
	/// </summary>
	public void RefreshLockBtn()
	{
		if (curUnlockRole != -1 && !isLocked(curUnlockRole))
		{
			curUnlockRole = -1;
		}

		int _next = nextLockedRole();
		LockBtnObj.SetActive(_next != -1);
		if (_next != -1)
		{
			LockRoleIcon.spriteName = IconTool.GetRoleIconName(_next, string.Empty);
		}
	}

	public void Invoke_UnlockRole()
	{
		int _next = nextLockedRole();
		if (_next == -1)
		{
			return;
		}
		curUnlockRole = _next;
		UnLockCharacterWin.m_pInstance.OnEnter(curUnlockRole);
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	private int nextLockedRole()
	{
		for (int i = HeroType.BHSon; i <= HeroType.Panada; i++)
		{
			if (isLocked(i))
			{
				return i;
			}
		}
		return -1;
	}

	private bool isLocked(int _role)
	{
		return GameRunningData.m_pIns.LoadedHeroInfoMap[_role].RoleRunningInfoObj.HeroState == HeroStateType.NOT_ACTIVED;
	}
#endregion

#region revive
	/// <summary>
	/// The revive offer: free in the tutorial (forced), free for a VIP with free revives left
	/// (b_mIsVipRelive, PayManager.Invoke_BuyRevive reads it), else paid. Outside a forced revive
	/// it counts down ResurrectWaitTime and the run ends if nothing is taken. A championship run
	/// past its revive limit (PrixLogic.CanRevive_Rank) ends with no offer.
	/// </summary>
	public void ShowResurrectTipReal()
	{
		IsForceRevive = Singleton<TutorialControl>.Instance.IsTutorialEnable || GameUIController.m_pIns.IsTutorialRevive;
		if (!IsForceRevive && Singleton<GameModeControl>.Instance.IsInRankMode() && !Singleton<PrixLogic>.Instance.CanRevive_Rank)
		{
			Invoke_ResurrectNo();
			return;
		}
		ResurrectTipObj.SetActive(true);
		b_mIsVipRelive = !IsForceRevive && Singleton<VipRunningData>.Instance.CanRevive();

		if (IsForceRevive)
		{
			ResurrectDescTxt.SetText("免费复活");
		}
		else if (b_mIsVipRelive)
		{
			ResurrectDescTxt.SetText("VIP免费复活 剩余" + Singleton<VipRunningData>.Instance.FreeReviveCount + "次");
		}
		else
		{
			ResurrectDescTxt.SetText("复活继续跑");
		}
		ResurrectNoBtn.SetActive(!IsForceRevive);
		SuperResurrectBtn.SetActive(!IsForceRevive);

		resurrectTimer = IsForceRevive ? 0 : ResurrectWaitTime;
		ResurrectCountDownTxt.gameObject.SetActive(!IsForceRevive);
		ResurrectCountDownTxt.SetText(Mathf.CeilToInt(resurrectTimer));
	}

	/// <summary>
	/// Revive and go on with the same run. A VIP free revive spends one of the day's free revives.
	/// </summary>
	public void Invoke_ResurrectYesGoOn()
	{
		if (b_mIsVipRelive)
		{
			Singleton<VipRunningData>.Instance.FreeRevive();
		}
		countRankRevive();
		closeResurrectTip();
		GameUIController.m_pIns.Revive();
	}

	/// <summary>
	/// The super revive: a revive with the sparkle, and the super-revive flag set for the run.
	/// </summary>
	public void Invoke_ResurrectYesSuper()
	{
		countRankRevive();
		closeResurrectTip();
		GameUIController.m_pIns.Revive(1.0f, true);
		GameRunningData.m_pIns.SuperReviveFlag = true;
	}

	/// <summary>
	/// No revive (or the countdown ran out): the run ends. A PK run ends lost; any other run submits
	/// its score and goes to the results.
	/// </summary>
	public void Invoke_ResurrectNo()
	{
		if (IsForceRevive)
		{
			return;
		}
		closeResurrectTip();
		b_mIsVipRelive = false;

		if (Singleton<GameModeControl>.Instance.IsInPKMode())
		{
			UILogic.m_pIns.GameEndOpenUI();
			ShowPKGameOver(GameUIController.m_pIns.CurPKGameEndType);
		}
		else
		{
			GameUIController.m_pIns.ComputeScore(true);
			GameUIController.m_pIns.RealDeath();
		}
	}

	// A revive in a championship run counts against its limit.
	private void countRankRevive()
	{
		if (Singleton<GameModeControl>.Instance.IsInRankMode())
		{
			Singleton<PrixLogic>.Instance.Revive();
		}
	}

	private void closeResurrectTip()
	{
		ResurrectTipObj.SetActive(false);
		resurrectTimer = 0;
		IsForceRevive = false;
	}
#endregion

#region PK
	/// <summary>
	/// The PK race is over: the round goes into the bracket (awards for the champion) and the
	/// result shows until Invoke_PKGameOverContinue.
	/// </summary>
	public void ShowPKGameOver(PKEND_TYPE _endType)
	{
		pkWin = PKRunningLogic.m_pIns.IsPlayerWin(_endType);
		pkChampion = PKRunningLogic.m_pIns.PKGameOver(pkWin);

		PKGameOverObj.SetActive(true);
		PKGameOverSpr.spriteName = pkWin ? "Text_PKWin" : "Text_PKLose";
		if (pkChampion)
		{
			PKGameOverTxt.SetText("获得冠军！");
		}
		else
		{
			PKGameOverTxt.SetText(pkWin ? "胜利！进入下一轮" : "失败了，下次再来");
		}
		SoundController.m_pIns.PlaySoundByName(pkWin ? "LevelUp" : "PK_Lose");
	}

	/// <summary>
	/// After the PK result: a win goes back to the bracket (the champion view after the final), a
	/// loss to the PK entrance.
	/// </summary>
	public void Invoke_PKGameOverContinue()
	{
		PKGameOverObj.SetActive(false);
		GameUIController.m_pIns.EndGame();
		if (pkWin)
		{
			UILogic.m_pIns.BringIn(PANEL_NAME.PKTREEVIEWPANEL);
			PKTreeViewPanelLogic.m_pIns.SetAndInit(PKLogic.m_pIns.CurRoomInfo, pkChampion);
		}
		else
		{
			PKEntrancePanelLogic.m_pIns.Init();
			UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
		}
		SoundController.m_pIns.PlaySoundByName("Button");
	}
#endregion
}
