/*
 * Drives the main menu panel. It publishes itself as m_pIns, creates its popup tips and rank entry
 * logic lazily, and sends each button to another panel with UILogic.BringIn followed by
 * PushPanel(INIT_PANEL). Several handlers return at once while the tutorial is enabled, and
 * several show a billing gift pack chosen by RoleGiftManager before moving on. OnEnable resets the
 * game modes, buttons and mail badge, and Update keeps the logo looping and the complain button in
 * sync.
 */
using GameLogicNew;
using LoyaltySystemNameSpace;
using UnityEngine;

public class InitPanelLogic : BaseWin
{
	private static InitPanelLogic _pIns = null;
	private GameExitTip _gameExitTipObj;
	public UISprite LastBG;
	public UISprite LastBG1;
	public GameObject[] TutorHidQinZi;
	public GameObject Finger;
	public UIPlayTween[] InitPanelCloseTween;
	public GameObject ActivityBtn;
	private bool tutorHidShown;
	public GameObject MoreGameObj;
	public Animation startAnim;
	private bool havePlay;
    public GameObject BackBtn;
	public GameObject SetBtn;
	public GameObject MailBtn;
	/// <summary>
	/// This becomes true only through EnterEndlessModelFromLevel, and nothing in this class sets it
	/// back to false.
	/// </summary>
	private bool isFirstNoNetTip;
	private IRank _curRankLogic;
	private ChooseModelTip chooseModelTipObj;
	private IFunnyRank _curFunnuyRankLogic;
	/// <summary>
	/// Despite the name, this is false only before the first OnEnable; OnEnable uses it to split
	/// the first mail refresh from later ones.
	/// </summary>
	private bool isFirstLoad;
	public GameObject GiveGemTips;
	[SerializeField]
	private UILabel mailNewCountTxt;
	[SerializeField]
	private GameObject freshRoot;
	public UILabel OneMinCountDown_lab;
	public UILabel LimitPreActivity_lab;
	public UILabel LimitActivityNotStart_Lab;
	public GameObject Limit_Pic;
	public GameObject Active_Pic;
	[SerializeField]
	private GameObject complainBtn;
	private ComplainTip _complainTipObj;

    [SerializeField]
    private float time = 0.8f;

    public static InitPanelLogic m_pIns
	{
		get
		{
			// When no instance exists yet, UILogic is asked to register the init panel, and the
			// getter then returns _pIns. That value is non-null only if the registration ran this
			// component's Awake.
			if (null == _pIns)
			{
				UILogic.m_pIns.RegistPanel(PANEL_NAME.INIT_PANEL);
			}
			return _pIns;
		}
		private set
		{
			_pIns = value;
		}
	}


	public void Init(){
	}


	private GameExitTip gameExitTipObj
	{
		get
		{
			if (null == _gameExitTipObj)
			{
				_gameExitTipObj = PopPackageLogic.m_pIns.LoadTip<GameExitTip>("GameExitTip");
				_gameExitTipObj.Init(this);
			}
			return _gameExitTipObj;
		}
	}


	public void Awake()
	{
        m_pIns= this;
		
        // Awake needs a TweenPosition on the same GameObject, or GetComponent returns null and
        // Awake throws. Each time that tween finishes, the UI under freshRoot is refreshed.
        EventDelegate.Add(this.GetComponent<TweenPosition>().onFinished, delegate ()
        {
			PopPackageLogic.m_pIns.CallBack_RefreshUI(this.freshRoot);
        });
		UIBackgroundFit.AdaptiveLastBG(LastBG);

    }


    public void ShowTutorHidQinZi(bool _show)
	{
		tutorHidShown = _show;

		for ( int i = 0; i < TutorHidQinZi.Length; i++)
		{
			TutorHidQinZi[i].SetActive(_show);
		}
	
		for (int i = 0; i < InitPanelCloseTween.Length; i++)
		{
			InitPanelCloseTween[i].enabled = _show;
		}
		// Finger is the inverse of the objects above: true hides it, and false shows it while the
		// tutorial objects and close tweens are off.
		Finger.SetActive(!_show);
	}


	/// <summary>
	/// 外部调用接口：解锁或者是显示活动控件
	/// </summary>
	public void InitActivityCenter()
	{
		// Mirrors the flag from the last ShowTutorHidQinZi call, which InitRedeemBtn sets to true
		// only when the tutorial is off.
		ActivityBtn.SetActive(tutorHidShown);
	}


	public void Invoke_CharacterPanel()
	{
		Singleton<CollectManager>.Instance.GameLogin();
		Singleton<CollectManager>.Instance.OnSelfItemOnce("1", string.Empty);
		// The panel is entered only when CharacterPanelTutorial invokes enterCharacterPanel;
		// Finger is passed along with it.
		Singleton<UpgradeTutorial>.Instance.CharacterPanelTutorial(Finger, enterCharacterPanel);
	}


	private void enterCharacterPanel()
	{
		TimeLimitActivityColdDown.instance.m_bIsStart = true;

		UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);//弹出角色选择界面
		UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);//压进Init界面，便于后退


		// The gift pack depends on billing type: HIGH shows the god/goddess pack, SMALL shows the
		// special offer, and anything else only logs an error. The panel switch above happens
		// regardless.
		if (Singleton<RoleGiftManager>.Instance.EnableGiftPop)
		{
			if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.HIGH_BILLING)
			{
				PopPackageLogic.m_pIns.ShowGodGoddesPackage(true);
			}
			else if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.SMALL_BILLING)
			{
				PopPackageLogic.m_pIns.ShowSpecialOfferPackage(true);
			}
			else
			{
				Debug.LogError("No Billing Strategy!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			}
		}

        UnLockCharacterWin.m_pInstance.OnExit(); // 角色界面关闭新解锁的提示
		SoundController.m_pIns.PlaySoundByName("Button");
	}


	public void Invoke_OptionsPanel()
	{
		UILogic.m_pIns.BringIn(PANEL_NAME.OPTIONS_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);//压进Init界面，便于后退
		GameRunningData.m_pIns.RegistOption();
		SoundController.m_pIns.PlaySoundByName("Button");
	}


    public void Invoke_ShowExitGameTip()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
           return;
        }
        // Only the carriers' SDK has its own exit dialog; other builds show the game's exit tip.
        if (Singleton<ProjectDataManager>.Instance.PayChannel != PAY_CHANNEL.PC_THREENET)
        {
            DefaultExit();
            return;
        }
        // The cast throws if payInfo is not a PayThreeNet while the channel is PC_THREENET, so the
        // two must be configured together.
        PayThreeNet payNet = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
        payNet.Exit();
    }
	public void DefaultExit()
    {
        gameExitTipObj.Show(true);
    }


	public void Invoke_ExitGameTipYes()
	{
		SoundController.m_pIns.PlaySoundByName("Button");
		// Yes calls YDExit on PC_THREENET and Application.Quit elsewhere, and the tip is hidden
		// afterwards in both cases.
		if (Singleton<ProjectDataManager>.Instance.PayChannel == PAY_CHANNEL.PC_THREENET)
		{
			PayThreeNet payNet = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
			payNet.YDExit();
		}
		else
		{
			Application.Quit();
		}
		gameExitTipObj.Show(false);
	}


	public void Invoke_ExitGameTipNo()
	{
		SoundController.m_pIns.PlaySoundByName("Button");
		gameExitTipObj.Show(false);
	}


	public void Invoke_MoreGame()
	{
		// Only PC_THREENET has a more-games action; on other channels the button just plays its
		// sound.
		if (Singleton<ProjectDataManager>.Instance.PayChannel == PAY_CHANNEL.PC_THREENET)
		{
			PayThreeNet payNet = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
			payNet.More();
		}
		SoundController.m_pIns.PlaySoundByName("Button");
	}


	private void initMoreGameBtn()
	{
		MoreGameObj.SetActive(GameRunningData.m_pIns.m_bIsAloneEgame);
	}


	public void PlayIconAnim()
	{
		// Hides the logo now and shows it after time seconds (0.8 unless set in the inspector).
		// Later calls do nothing because havePlay stays true.
		if (!havePlay)
		{
			startAnim.gameObject.SetActive(false);
			Invoke("delayPlayAnim", time);
			havePlay = true;
		}
	}


	private void delayPlayAnim()
	{
        startAnim.gameObject.SetActive(true);
		startAnim.Play("LogoInitAnim");
		
		SoundController.m_pIns.PlaySoundByName("LOGO");
	}
    
    void Update()
    {
   
        // This runs only while the init panel is current, so the logo and complain button are left
        // untouched under other panels.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.INIT_PANEL)
	{
            if (startAnim.gameObject.activeSelf)
            {
                // Once LogoInitAnim from delayPlayAnim stops, the roll clip is restarted every
                // time it ends, which loops it.
                if (!startAnim.isPlaying)
                {
                    startAnim.Play("LogoInitAnim_ROLL");
                }
            }

            // Uses the same rule as InitRedeemBtn, recomputed every frame, so a change to
            // EnableComplain or to the tutorial shows without re-entering the panel.
            complainBtn.SetActive(!Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<RoleGiftManager>.Instance.EnableComplain == true);
        }
    }

	public void InitRedeemBtn()
	{
		bool tutorialEnable = Singleton<TutorialControl>.Instance.IsTutorialEnable;
		BackBtn.SetActive(!tutorialEnable);
        SetBtn.SetActive(!tutorialEnable);
		ShowTutorHidQinZi(!tutorialEnable);
		complainBtn.SetActive(!tutorialEnable && Singleton<RoleGiftManager>.Instance.EnableComplain == true);
	}


	public void Invoke_ShowPK()
	{
		if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			return;
		}
		// Registration is forced only while the PK activity is active; otherwise unregistered
		// players go straight to the PK entrance. On this path the registration panel targets the
		// PK entrance with a random user name, and nothing below runs.
		if (Singleton<PKActivityManager>.Instance.IsActive() && !UserAccount.Instance.IsRegisted)
		{
			UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
			RegistPanel.m_pIns.InitTitle("加入PK赛", PANEL_NAME.PKENTERANCEPANEL);
			RegistPanel.m_pIns.Invoke_RndUserName();
            return;
		}

		if (Singleton<RoleGiftManager>.Instance.EnableGiftPop)
		{
			if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.HIGH_BILLING)
			{
				// Under HIGH billing, the iron face pack appears only if IronFaceMan is not yet
				// activated and EnableIronFaceGift is not UNKNOWN. IsShowPKIF is set before the
				// pack is shown.
				if (GameRunningData.m_pIns.LoadedHeroInfoMap[RoleLogicNew.HeroType.IronFaceMan].RoleRunningInfoObj.HeroState == HeroStateType.NOT_ACTIVED
					&& Singleton<RoleGiftManager>.Instance.EnableIronFaceGift != BILLING_TYPE.UNKNOWN)
				{
					PopPackageLogic.m_pIns.IsShowPKIF = true;
					PopPackageLogic.m_pIns.ShowIconFacePackage(true);
				}
			}
			else if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.SMALL_BILLING)
			{
				PopPackageLogic.m_pIns.ShowSpecialOfferPackage(true);
			}
			else
			{
				Debug.LogError("No Billing Strategy!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			}
		}
		PKEntrancePanelLogic.m_pIns.Init();
		UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);//压进Init界面，便于后退
		SoundController.m_pIns.PlaySoundByName("Button");
	}


	public void Invoke_OpenMailPanel()
	{
		UILogic.m_pIns.BringIn(PANEL_NAME.MAIL_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);


		Singleton<MailRefreshLogic>.Instance.RefreshMail();
	}


	public void Invoke_EnterEndlessMode()
	{
		enterEndlessModel();
	}

	/// <summary>
	/// Shared by the button and EnterEndlessModelFromLevel, which differ only in that the latter
	/// first sets isFirstNoNetTip.
	/// </summary>
	private void enterEndlessModel()
	{
		Singleton<PrixLogic>.Instance.SwitchEndless();
		TimeLimitActivityColdDown.instance.m_bIsStart = true;//开始倒计时

		UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);//弹出角色选择界面
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);//压进Init界面，便于后退
        
		UnLockCharacterWin.m_pInstance.OnExit(); // 角色界面关闭新解锁的提示
		SoundController.m_pIns.PlaySoundByName("Button");
		Singleton<CollectManager>.Instance.OnSelfItem("11", string.Empty);
		Singleton<CollectManager>.Instance.CommonEvent(MyNamespace.CollectType.EndlessStart, null);
	}


	public void EnterEndlessModelFromLevel()
	{
		isFirstNoNetTip = true;
		enterEndlessModel();
	}


	public bool IsFirstNoNetTip
	{
		get
		{
			return isFirstNoNetTip;
		}
	}


	public void Invoke_EnterRankModel()
	{
		if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			return;
		}
		// Outside the championship activity, the same ShowFunnyFailTip is used as for the funny
		// rank mode.
		if (!Singleton<ClientRankLogic>.Instance.BInActivity)
		{
			PopPackageLogic.m_pIns.ShowFunnyFailTip();
			return;
		}

		// Unregistered players are sent to registration with the rank list as target, and no gift
		// pack or collection event happens on that path.
		if (!UserAccount.Instance.IsRegisted)
		{
			UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
			RegistPanel.m_pIns.InitTitle("加入大奖赛", PANEL_NAME.RANKLST_PANEL);
			RegistPanel.m_pIns.Invoke_RndUserName();
		}
		else
		{
			if (Singleton<RoleGiftManager>.Instance.EnableGiftPop)
			{
				// SMALL billing shows the special offer, HIGH shows nothing here unlike the
				// character and PK paths, and any other type only logs.
				if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.SMALL_BILLING)
				{
					PopPackageLogic.m_pIns.ShowSpecialOfferPackage(true);
				}
				else if (Singleton<RoleGiftManager>.Instance.CurPopBillingType != BILLING_TYPE.HIGH_BILLING)
				{
					Debug.LogError("No Billing Strategy!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
				}
			}

			curRankLogic.EnterRankLstPanel(PANEL_NAME.INIT_PANEL, false);

			Singleton<CollectManager>.Instance.OnSelfItem("38", string.Empty);
			Singleton<CollectManager>.Instance.CommonEvent(MyNamespace.CollectType.ChampionshipStart, null);
		}
	}


	private IRank curRankLogic
	{
		get
		{
			// Created on first use and reused afterwards; curFunnuyRankLogic follows the same
			// pattern.
			if (_curRankLogic == null)
			{
				_curRankLogic = new EnterRankLogic();
			}
			return _curRankLogic;
		}
	}


	public void Invoke_EnterChooseRankModel()
	{
		if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			return;
		}

		ChooseModelTip.Show(true);
		SoundController.m_pIns.PlaySoundByName("Button");
	}


	public ChooseModelTip ChooseModelTip
	{
		get
		{
			if (null == chooseModelTipObj)
			{
				chooseModelTipObj = PopPackageLogic.m_pIns.RegistTip<ChooseModelTip>("ChooseModelTip");
				chooseModelTipObj.Init(this);
			}
			return chooseModelTipObj;
		}
	}


	public void Invoke_EnterFunnyRankModel()
	{
		if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			return;
		}
		// Same flow as Invoke_EnterRankModel, but keyed on FunnyRankLogic's activity, targeting
		// FUNNYRANKLST_PANEL and recording no collection events.
		if (!Singleton<FunnyRankLogic>.Instance.BInActivity)
		{
			PopPackageLogic.m_pIns.ShowFunnyFailTip();
			return;
		}

		if (!UserAccount.Instance.IsRegisted)
		{
			UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
			RegistPanel.m_pIns.InitTitle("加入趣味大奖赛", PANEL_NAME.FUNNYRANKLST_PANEL);
			RegistPanel.m_pIns.Invoke_RndUserName();
		}
		else
		{
			if (Singleton<RoleGiftManager>.Instance.EnableGiftPop)
			{
				if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.SMALL_BILLING)
				{
					PopPackageLogic.m_pIns.ShowSpecialOfferPackage(true);
				}
				else if (Singleton<RoleGiftManager>.Instance.CurPopBillingType != BILLING_TYPE.HIGH_BILLING)
				{
					Debug.LogError("No Billing Strategy!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
				}
			}
			curFunnuyRankLogic.EnterFunnyRankLstPanel(PANEL_NAME.INIT_PANEL, false);
		}
	}


	private IFunnyRank curFunnuyRankLogic
	{
		get
		{
			if (_curFunnuyRankLogic == null)
			{
				_curFunnuyRankLogic = new EnterFunnyRankLogic();
			}
			return _curFunnuyRankLogic;
		}
	}


	public void Invoke_EnterVipSystemPanel()
	{
		if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			return;
		}
		UILogic.m_pIns.BringIn(PANEL_NAME.VIPSYSTEM_PANEL);//弹出VIP界面
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);//压进Init界面，便于后退
		VipSystemPanelLogic.m_pIns.OnEnter(null);
		SoundController.m_pIns.PlaySoundByName("Button");
	}


	private void OnEnable()
	{
		// Every time the main menu is enabled, both the current and the last game mode drop to
		// NONE, so every IsIn...Mode check is false here.
		Singleton<GameModeControl>.Instance.LastGameMode = GAME_MODE.NONE;
		Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.NONE;

		InitRedeemBtn();

		GiveGemTips.SetActive(Singleton<VipRunningData>.Instance.CurVipLevel == 0);
		// Order matters. On the first enable isFirstLoad is false, so the immediate refresh is
		// skipped and the next block schedules it 0.5 s later; on later enables only the immediate
		// refresh runs. Swapping the two ifs would refresh twice on the first enable.
		if (isFirstLoad)
		{
			refreshBGMail();
		}

		if (!isFirstLoad)
		{
			isFirstLoad = true;
			Invoke("refreshBGMail", 0.5f);
		}



		UILogic.m_pIns.ResetPanelHistory();

		// This only ever turns the button on, so OnEnable leaves a button that is already showing
		// as it is.
		if (!Singleton<TutorialControl>.Instance.IsTutorialEnable
			&& Singleton<RoleGiftManager>.Instance.AllowShowActivityCenter)
		{
			ActivityBtn.SetActive(true);
		}
        
        Singleton<FunnyRankLogic>.Instance.IsFromFunnyRankPanel=false;
	}

	private void refreshBGMail()
	{
		// RefreshBGMail gets initMailNewCount as its callback, so the badge updates when that
		// callback is invoked.
		Singleton<MailRefreshLogic>.Instance.RefreshBGMail(initMailNewCount);
	}


	private void initMailNewCount()
	{
		// The badge shows only for a positive count: 0 hides it, and 3 shows "3".
		mailNewCountTxt.gameObject.SetActive(Singleton<MailManager>.Instance.MailNewCount > 0);
		mailNewCountTxt.SetText(Singleton<MailManager>.Instance.MailNewCount);
	}


	public void Invoke_EnterActivityCenter()
	{
		if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			return;
		}
		// Uses the same two conditions OnEnable checks before turning ActivityBtn on.
		if (!Singleton<RoleGiftManager>.Instance.AllowShowActivityCenter)
		{
			return;
		}
		UILogic.m_pIns.BringIn(PANEL_NAME.ACTIVITYCENTER_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
		ActivityViewManager.m_pIns.ShowMailInfo(Singleton<ActivityItemManager>.Instance.ItemLst);
		ActivityViewManager.m_pIns.RefreshShow();
	}


	public UILabel GetMailNewCountTxt()
	{
		return mailNewCountTxt;
	}



	private void Start()
	{
		// Shows the current count right away, before the delayed refresh scheduled by the first
		// OnEnable runs.
		initMailNewCount();
		if (ExMethod.IsNewDeviceUniqueId)
		{
			GameUIController.m_pIns.newDeviceTipObj.Show();
		}
        BackBtn.SetActive(BackBtn.activeSelf);
		initMoreGameBtn();


	}


	public void Invoke_StartQinZi()
	{
		QinZiPanelLogic.m_pIns.Invoke_StartQinZi();
	}


	public void Invoke_QuestionButton()
	{
		// The question panel is brought in and the init panel pushed before its state is set to
		// REGULATION and its remaining chances updated.
		UILogic.m_pIns.BringIn(PANEL_NAME.QUESTION_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
		GameRunningData.m_pIns.RegistQuestion();
		QuestionPanelLogic.m_pIns.ChangeQuestionStateShow(QuestionState.REGULATION);
		QuestionPanelLogic.m_pIns.UpdateRemainChance();
		SoundController.m_pIns.PlaySoundByName("Button");
	}


	public void Invoke_OpenLimitActivityIntro()
	{
		PopPackageLogic.m_pIns.Invoke_OpenLimitActivityIntro();
	}


	public void Invoke_ShowComplainTip()
	{
		ComplainTipObj.Show(true);
	}
	public ComplainTip ComplainTipObj
	{
		get
		{
			if (null == _complainTipObj)
			{
				// Created through RegistTip on first use; unlike the other two tips, it gets no
				// Init call.
				_complainTipObj = PopPackageLogic.m_pIns.RegistTip<ComplainTip>("ComplainTip");
			}
			return _complainTipObj;
		}
	}
}
