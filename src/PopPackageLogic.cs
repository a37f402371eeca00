/*
 * Owns the game's popup tips and routes their open, close and purchase-result handlers between
 * payment, currency, VIP, redeem-code and hero-package logic. Each tip sits behind a property that
 * creates it on first access: the prefab is loaded from Resources under "Tip/", instantiated under
 * UILogic's PopPackageRootTrans, and usually recorded in AllPackageParObjLst and given Init(this).
 * Awake publishes the static m_pIns before other scripts call in, and Start reads the saved
 * month-package counters before configuring the month-package tip. Shared flags and the one-shot
 * callBack are set by other panels before a purchase or exchange and consumed by the close
 * handlers here. Daily VIP awards are granted when a VIP upgrade popup closes and when the server
 * date changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameLogicNew.RoleLogicNew;
using System;

/// <summary>
/// Behaves as a scene singleton. Nearly every other member is either a lazily created tip or a
/// handler that shows or hides one and plays a named sound through SoundController.
/// </summary>
public class PopPackageLogic : MonoBehaviour
{
    /// <summary>
    /// Backing fields for the marketing-package tips. Each stays null until its public property is
    /// first read, which then creates the tip.
    /// </summary>
    private FreePackageTip _freePackageTipObj;
    private OverValuePackageTip _overValuePackageTipObj;
    private SuperPackageTip _superPackageTipObj;
    private MonthPackageTodayTip _monthPackageTodayTipObj;
    private FailurePayTip _failurePayTipObj;
    private PandaPackageTip _pandaPackageTipObj;
    private IronFacePackageTip _ironFacePackageTipObj;



    /// <summary>
    /// Assigned in Awake and never cleared here, so it is null before this component has awoken. If
    /// several instances awaken, the last one is kept.
    /// </summary>
    public static PopPackageLogic m_pIns = null;
    void Awake()
    {
        m_pIns = this;
    }


    #region 营销包

    /// <summary>
    /// First read loads "Tip/FreePackageTip", instantiates and registers it, then calls Init(this).
    /// Unity overloads == for destroyed objects, so a destroyed tip also compares null here and is
    /// created again on the next read.
    /// </summary>
    public FreePackageTip freePackageTipObj
    {
        get
        {
            if (null == _freePackageTipObj)
            {
                _freePackageTipObj = RegistTip<FreePackageTip>("FreePackageTip");
                _freePackageTipObj.Init(this);
            }
            return _freePackageTipObj;
        }
    }

    public OverValuePackageTip overValuePackageTipObj
    {
        get
        {
            if (null == _overValuePackageTipObj)
            {
                _overValuePackageTipObj = RegistTip<OverValuePackageTip>("OverValuePackageTip");
                _overValuePackageTipObj.Init(this);
            }
            return _overValuePackageTipObj;
        }

    }

    public SuperPackageTip superPackageTipObj
    {
        get
        {
            if (null == _superPackageTipObj)
            {
                _superPackageTipObj = RegistTip<SuperPackageTip>("SuperPackageTip");
                _superPackageTipObj.Init(this);
            }
            return _superPackageTipObj;
        }

    }

    /// <summary>
    /// The month tip is hidden right after creation. Its first access comes from
    /// ConfigCurMonthPackage in Start, which only needs to pass data to it and must not open it.
    /// </summary>
    public MonthPackageTodayTip monthPackageTodayTipObj
    {
        get
        {
            if (null == _monthPackageTodayTipObj)
            {
                _monthPackageTodayTipObj = RegistTip<MonthPackageTodayTip>("MonthPackageTodayTip");
                _monthPackageTodayTipObj.Init(this);
                _monthPackageTodayTipObj.Show(false);
            }
            return _monthPackageTodayTipObj;
        }

    }

    /// <summary>
    /// Reading FailurePayTipObj creates the tip on first use, so this can be called before anything
    /// else has touched it.
    /// </summary>
    public void ShowFailureBuy()
    {
        FailurePayTipObj.Show(true);
    }

    public FailurePayTip FailurePayTipObj
    {
        get
        {
            if (null == _failurePayTipObj)
            {
                _failurePayTipObj = RegistTip<FailurePayTip>("FailurePayTip");
                _failurePayTipObj.Init(this);
            }
            return _failurePayTipObj;
        }

    }

    public PandaPackageTip pandaPackageTipObj
    {
        get
        {
            if (null == _pandaPackageTipObj)
            {
                _pandaPackageTipObj = RegistTip<PandaPackageTip>("PandaPackageTip");
                _pandaPackageTipObj.Init(this);
            }
            return _pandaPackageTipObj;
        }
    }

    /// <summary>
    /// This tip is hidden with SetActive(false) on its GameObject rather than through Show.
    /// Invoke_CloseIconFacePackage hides it the same way.
    /// </summary>
    public IronFacePackageTip IronFacePackageTipObj
    {
        get
        {
            if (null == _ironFacePackageTipObj)
            {
                _ironFacePackageTipObj = RegistTip<IronFacePackageTip>("IronFacePackageTip");
                _ironFacePackageTipObj.Init(this);
                _ironFacePackageTipObj.gameObject.SetActive(false);
            }
            return _ironFacePackageTipObj;
        }

    }
    #endregion

    /// <summary>
    /// Every tip created through RegistTip(string) is appended here. LoadTip skips this list, and
    /// duplicates are not checked.
    /// </summary>
    [HideInInspector]
	public List<GameObject> AllPackageParObjLst;
	/// <summary>
	/// 将包加下
	/// </summary>
	/// <param name="_tipObj">Tip obj.</param>
	public void RegistTip(GameObject _tipObj)
	{
		// Adds the object as given; no null or duplicate check is made.
		AllPackageParObjLst.Add(_tipObj);
	}
	/// <summary>
	/// 加载Tip
	/// </summary>
	/// <returns>The tip.</returns>
	/// <param name="_tipName">Tip name.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public T RegistTip<T>(string _tipName) where T : MonoBehaviour
    {
		// The path is "Tip/" plus the name, so "FreePackageTip" loads "Tip/FreePackageTip".
		// Resources.Load returns null when nothing matches, and Instantiate then throws.
		T TipObjScr=Resources.Load<T>("Tip/"+_tipName);
		T _tipObj = Instantiate(TipObjScr);
		TipObjScr =null;
		// Assigning transform.parent keeps the object's world position. That is why local position
		// and scale are reset to zero and one right after, so the tip sits exactly at the root's
		// origin.
		_tipObj.transform.parent =UILogic.m_pIns.PopPackageRootTrans;
		_tipObj.transform.localPosition =Vector3.zero;
		_tipObj.transform.localScale =Vector3.one;
		// Registration happens before the caller's Init(this). The object is already in
		// AllPackageParObjLst while it is being initialised.
		RegistTip(_tipObj.gameObject);
        return _tipObj;
    }



    /// <summary>
    /// 只加载Tip
    /// </summary>
    /// <returns>The tip.</returns>
    /// <param name="_tipName">Tip name.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public T LoadTip<T>(string _tipName) where T : MonoBehaviour
    {
        T TipObjScr = Resources.Load<T>("Tip/" + _tipName);
        T _tipObj = Instantiate(TipObjScr);
        TipObjScr = null;
        // Local position and scale are reset after parenting for the same reason as in
        // RegistTip<T>.
        _tipObj.transform.parent = UILogic.m_pIns.PopPackageRootTrans;
        _tipObj.transform.localPosition = Vector3.zero;
        _tipObj.transform.localScale = Vector3.one;
        return _tipObj;
    }


    //====================管理月基金的每日提示==========================

    private TweenScale monthTween;
    /// <summary>
    /// The tween is fetched once from the discount month tip and cached. Reading it creates that
    /// tip if it does not exist yet.
    /// </summary>
    public TweenScale MonthTween
    {
        get
        {
            if (null == monthTween)
            {
                monthTween = disMonthTipObj.GetMonthTween();
            }
            return monthTween;
        }
    }

    private RedeemGiftTip _redeemGiftTipObj;
    /// <summary>
    /// Invoke_OpenRedeemPanel and the redeem result handlers reach the code-entry tip and its CDK
    /// input through this property.
    /// </summary>
    public RedeemGiftTip redeemGiftTipObj
    {
        get
        {
            if (null == _redeemGiftTipObj)
            {
                _redeemGiftTipObj = RegistTip<RedeemGiftTip>("RedeemGiftTip");
                _redeemGiftTipObj.Init(this);
            }
            return _redeemGiftTipObj;
        }
    }

    /// <summary>
    /// Read in Start from the saved key "HaveBuySpecialOfferPackage", defaulting to 0.
    /// </summary>
    public int haveBuySpecialOfferPackage = 0;
    //只能买一次
	int haveBuyMonthPackage = 0;
	/// <summary>
	/// The backing field is written only in Start. Later changes to the saved "HaveBuyMonthPackage"
	/// value show up here after the next Start, and Invoke_BuyMonthPackageBtn reads the saved value
	/// directly.
	/// </summary>
	public int HaveBuyMonthPackage
	{
		get{ return haveBuyMonthPackage; }
	}
	//游戏次数
	int timesPlayGame = 0;
	/// <summary>
	/// Set to 1 once today's month-package reward is claimed in Invoke_CloseMonthPackageToday.
	/// Start takes its value from GamePlayerPrefsData.
	/// </summary>
	public int haveGetTodayMonthPackage = 0;
	/// <summary>
	/// A day counter that starts at 1 and goes up by one per claim; it is saved under
	/// "GetMonthPackageallDay". ConfigCurMonthPackage derives the remaining days from it.
	/// </summary>
	int GetMonthPackageallDays = 1;
	bool isShowMonthPackageToday = false;

    //冰淇淋超值礼包
    public bool IsShowPKIF = false;//是PK胜利后进行弹出，每次冰淇淋超值礼包出现都会刷新倒计时
    /// <summary>
    /// One pending action shared by several flows. It is run and cleared by whichever of
    /// Invoke_CloseSuccessBuyAllHeroPop, Invoke_CloseHandRoleSucesssPanel or Invoke_CloseSuccessBuy
    /// (when tIndex is 3) runs first, so a new assignment replaces any action that has not run yet.
    /// </summary>
    public System.Action callBack;//回调函数

	/// <summary>
	/// Turning the object off and on fires OnDisable and then OnEnable on its components. Anything
	/// they set up in OnEnable runs again.
	/// </summary>
	public void CallBack_RefreshUI(GameObject _obj)
	{
		_obj.SetActive(false);
		_obj.SetActive(true);
	}
	void Start()
    {
        // All saved values must be loaded before ConfigCurMonthPackage, because it computes from
        // GetMonthPackageallDays. Missing keys fall back to 0, except the day counter, which falls
        // back to 1.
        haveBuySpecialOfferPackage = LocalInfoLogic.m_pIns.GetInt("HaveBuySpecialOfferPackage", 0);
		haveBuyMonthPackage = LocalInfoLogic.m_pIns.GetInt("HaveBuyMonthPackage",0);
		timesPlayGame = LocalInfoLogic.m_pIns.GetInt("TimesOfPlayGame",0);
		GetMonthPackageallDays = LocalInfoLogic.m_pIns.GetInt("GetMonthPackageallDay",1);
		haveGetTodayMonthPackage = GamePlayerPrefsData.Instance.HaveGetTodayMonthPackage;
		// The first access to monthPackageTodayTipObj happens here, so the tip is created,
		// initialised and hidden during Start.
		ConfigCurMonthPackage();
    }
    #region 营销包
    public void ShowFreePackage()
    {
        freePackageTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// The tip's own ShowSpecialOfferPackage is always called with false as its first argument.
    /// Only the auto-pop flag comes from the caller.
    /// </summary>
    public void ShowSpecialOfferPackage(bool _autoPop = false)
    {
        SpecialOfferPackageTipObj.ShowSpecialOfferPackage(false, _autoPop);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    public void ShowOverValuePackage()
    {
        overValuePackageTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    public void ShowSuperPackage()
    {
        superPackageTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// Sets the showing flag before opening the tip. Invoke_CloseMonthPackageToday clears it again
    /// when the reward is claimed.
    /// </summary>
    public void ShowMonthPackageToday()
    {
        isShowMonthPackageToday = true;
        monthPackageTodayTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    /// <summary>
    /// Passes on whatever bool the tip returns. ShowGodGoddesPackage ignores that result.
    /// </summary>
    public bool ShowIconFacePackage(bool _autoPop = false)
    {
        return IronFacePackageTipObj.ShowIconFacePackage(_autoPop);
    }

    public void ClosePandaPackage()
    {
        pandaPackageTipObj.Show(false);
    }

    public void GetFreePackage()
    {
        freePackageTipObj.GetFreePackage();
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// Switches the tip to its state with ShowPackageGet(false) and keeps it open.
    /// Invoke_CloseOverValuePackage reverses this with ShowPackageGet(true) before hiding the tip.
    /// </summary>
    public void GetOverValuePackage()
    {
        overValuePackageTipObj.ShowPackageGet(false);
        overValuePackageTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// Shows the success tip and hides the purchase tip. The purchase tip is checked through its
    /// backing field, so it is not created here just to be hidden. The shop package list in
    /// PowerupsPanelLogic is refreshed afterwards.
    /// </summary>
    public void GetAllHeroPackage()
    {
        allHeroPackageSuccessTipObj.Show(true);
        if (_allHeroPackageTipObj != null)
        {
            _allHeroPackageTipObj.Show(false);
        }
        PowerupsPanelLogic.m_pIns.RefreshShopPackage();
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// Runs the pending callBack once and clears it, then closes both all-hero tips. The purchase
    /// tip is again checked through its backing field so closing never creates it.
    /// </summary>
    public void Invoke_CloseSuccessBuyAllHeroPop()
    {
        if (callBack != null)
        {
            callBack.Invoke();
            callBack = null;
        }
        allHeroPackageSuccessTipObj.Show(false);
        if (_allHeroPackageTipObj != null)
        {
            _allHeroPackageTipObj.Show(false);
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    /// <summary>
    /// Mirrors GetOverValuePackage for the super package: ShowPackageGet(false) while open, and
    /// Invoke_CloseSuperPackage restores true on close.
    /// </summary>
    public void GetSuperPackage()
    {
        superPackageTipObj.ShowPackageGet(false);
        superPackageTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// The close handlers for the free, over-value and super packages reset ShowPackageGet to true
    /// before hiding, so the tip opens in that state next time.
    /// </summary>
    public void Invoke_CloseFreePackage()
    {
        freePackageTipObj.ShowPackageGet(true);
        freePackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    public void Invoke_CloseOverValuePackage()
    {
        overValuePackageTipObj.ShowPackageGet(true);
        overValuePackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    public void Invoke_CloseSuperPackage()
    {
        superPackageTipObj.ShowPackageGet(true);
        superPackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    public void Invoke_CloseMonthPackageToday()
    {
        // Accepts the Item5 purchase with true, and the tip is hidden after that grant. The
        // existing note marks this as the claim step after a successful purchase.
        PayManager.m_pIns.AcceptPurchaseItem(PayType.Item5,true);//购买成功后执行领取操作
        monthPackageTodayTipObj.Show(false);
        isShowMonthPackageToday = false;
        haveGetTodayMonthPackage = 1;
        //领取第几天
        GetMonthPackageallDays++;
        LocalInfoLogic.m_pIns.SetInt("GetMonthPackageallDay", GetMonthPackageallDays);
        GamePlayerPrefsData.Instance.SethaveGetTodayMonthPackageValue(haveGetTodayMonthPackage);
        SoundController.m_pIns.PlaySoundByName("Button");
        //月卡重置
        if (GetMonthPackageallDays > 7)
        {
            LocalInfoLogic.m_pIns.SetInt("HaveBuyMonthPackage", 0);
            GamePlayerPrefsData.Instance.SethaveGetTodayMonthPackageValue(0);
            LocalInfoLogic.m_pIns.SetInt("GetMonthPackageallDay", 1);
        }
    }
    #endregion
    //====================月卡米币==========================
    //一个月天数
    readonly int oneMonthDays = 7;
    int hadGetMonthPackageDays = 0;
    int remainderDays = 0;
    int remainderCandys = 0;
    int remainderCoins = 0;
    /// <summary>
    /// Turns the day counter into what remains of the seven-day package. Example: a counter of 3
    /// gives 4 days left, 4 × 30000 = 120000 coins and 4 × 100 = 400 candies. The default counter
    /// of 1 gives 6, 180000 and 600. In this file it is called from Start.
    /// </summary>
    public void ConfigCurMonthPackage()
    {
        hadGetMonthPackageDays = GetMonthPackageallDays;
        remainderDays = oneMonthDays - hadGetMonthPackageDays;
        remainderCoins = remainderDays * 30000;
        remainderCandys = remainderDays * 100;
         // Reading monthPackageTodayTipObj here creates and hides the tip on first use before
         // passing these four values to it.
         monthPackageTodayTipObj.ConfigCurMonthPackage(hadGetMonthPackageDays, remainderDays, remainderCandys, remainderCoins);
    }
    /// <summary>
    /// Closing this tip resumes the PK flow only when IsShowPKIF is set and the PK entrance panel
    /// is current. The flag is then cleared so the progress is shown once.
    /// </summary>
    public void Invoke_CloseIconFacePackage()
    {
        IronFacePackageTipObj.gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
        if (IsShowPKIF && UILogic.m_pIns.CurPanelName == PANEL_NAME.PKENTERANCEPANEL)
        {
            IsShowPKIF = false;
            PKEntrancePanelLogic.m_pIns.ShowPKProgress();
        }
    }
    //===============显示当前已经满级的英雄随机皮肤===============
    public void ShowMaxLevel()
    {
        // The tip receives the current hero type shifted down by one, together with the role name
        // looked up with the unshifted type from RolePropertyManager.
        maxLvTipObj.ShowMaxLevel(GameRunningData.m_pIns.CurHeroType - 1, RolePropertyManager.m_pIns.GetRoleName(GameRunningData.m_pIns.CurHeroType));
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    /// <summary>
    /// Plays the button sound, and replays RoleModel's special effect only while the character
    /// panel is current.
    /// </summary>
    public void Invoke_CloseMaxLevel()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {
            RoleModel.m_pIns.ShowSpecialEffect();
        }
    }

    private MaxLevelTip _maxLvTipObj;
    /// <summary>
    /// Created through RegistTip without an Init call, unlike most tips here.
    /// </summary>
    private MaxLevelTip maxLvTipObj
    {
        get
        {
            if (null == _maxLvTipObj)
            {
                _maxLvTipObj = RegistTip<MaxLevelTip>("MaxLevelTip");
            }
            return _maxLvTipObj;
        }
    }


    //===============显示支付成功机器信用信息===============
    private SuccessPayTip _successPayTipObj;
    /// <summary>
    /// Reached from ShowSuccessBuy and Invoke_CloseSuccessBuy. Its first read creates and
    /// initialises the tip.
    /// </summary>
    public SuccessPayTip successPayTipObj
    {
        get
        {
            if (null == _successPayTipObj)
            {
                _successPayTipObj = RegistTip<SuccessPayTip>("SuccessPayTip");
                _successPayTipObj.Init(this);
            }
            return _successPayTipObj;
        }

    }
    /// <summary>
    /// Holds the index passed to the last ShowSuccessBuy. Invoke_CloseSuccessBuy runs callBack only
    /// when this is 3, and it starts at -1.
    /// </summary>
    int tIndex = -1;
    /// <summary>
    /// Set by other panels before a purchase. Invoke_CloseSuccessBuy acts on it and clears it, and
    /// Invoke_GetMoreCoinCandyNO clears it on cancel.
    /// </summary>
    public bool ToBuyPayBox = false;//是否去购买聚宝盒
    public bool ToOpenLevelBox = false;//是否去打开关卡Box
    /// <summary>
    /// 显示支付成功后信息
    /// </summary>
    /// <param name="_type">货币类型</param>
    /// <param name="_number">数量</param>
    public void ShowSuccessBuy(CURRENCY_TYPE _type, int _number, int _index)
    {
        // The index is stored before branching, so Invoke_CloseSuccessBuy sees it even when no tip
        // is shown. Both SuitCharacterPanel branches continue the pending role or suit purchase
        // instead of opening the success tip. While the open-box panel is current, the role branch
        // does nothing at all.
        tIndex = _index;
        if (SuitCharacterPanel.m_pInstance.Buy2ExchangeRole)
        {
            if (UILogic.m_pIns.CurPanelName != PANEL_NAME.OPENBOX_PANEL)
            {
                SuitCharacterPanel.m_pInstance.Invoke_BuyNewRoleEnough();
            }
        }
        else if (SuitCharacterPanel.m_pInstance.BuySuitIAP)
        {
            SuitCharacterPanel.m_pInstance.Invoke_BuyNewSuitBtn();
            SuitCharacterPanel.m_pInstance.BuySuitIAP = false;
        }
        else
        {
            successPayTipObj.ShowSuccessBuy(_type, _number, _index);
        }

    }
    public void Invoke_CloseSuccessBuy()
    {
        // The role-exchange continuation is attempted again on close unless the open-box panel is
        // current. Buy2ExchangeRole itself is not cleared here.
        if (SuitCharacterPanel.m_pInstance.Buy2ExchangeRole)
        {
            PANEL_NAME _curPanelName = UILogic.m_pIns.CurPanelName;
            if (_curPanelName != PANEL_NAME.OPENBOX_PANEL)
            {
                SuitCharacterPanel.m_pInstance.Invoke_BuyNewRoleEnough();
            }
        }
        // Hides the tip and resets PayManager's purchaseSuccess before any follow-up actions run.
        // ShowBuyRoleSuccess is then always asked to report an unlocked role.
        successPayTipObj.Show(false);
        PayManager.m_pIns.purchaseSuccess = false;
        SoundController.m_pIns.PlaySoundByName("Button");
        //解锁新英雄
        PayManager.m_pIns.ShowBuyRoleSuccess();
        //购买主界面道具
        if (MainPanelLogic.m_pIns.buyItem)
        {
            // buyItemIndex 1 buys the dash item and 2 the shield. Any other value, 0 included,
            // buys heal HP. buyItem is cleared afterwards so the purchase is not repeated.
            if (MainPanelLogic.m_pIns.buyItemIndex == 1)
            {
                MainPanelLogic.m_pIns.Invoke_BuyIPDash();
            }
            else if (MainPanelLogic.m_pIns.buyItemIndex == 2)
            {
                MainPanelLogic.m_pIns.Invoke_BuyIPShield();
            }
            else
            {
                MainPanelLogic.m_pIns.Invoke_BuyIPHealHP();
            }
            MainPanelLogic.m_pIns.buyItem = false;
        }
        //答题界面还复答题机会
        if (QuestionPanelLogic.m_pIns !=null && QuestionPanelLogic.m_pIns.BuyQuesChance)
        {
            // QuestionPanelLogic is null-checked because its instance may not exist. The extra
            // answer chance is granted once, then its flag is cleared.
            QuestionPanelLogic.m_pIns.Invoke_MoreAnswerChanceYes();
            QuestionPanelLogic.m_pIns.BuyQuesChance = false;
        }
        //碎片激活
        if (tIndex == 3)
        {
            // With index 3 the shared callBack runs and is cleared. If another close handler has
            // already consumed it, nothing happens.
            if (callBack != null)
            {
                callBack.Invoke();
                callBack = null;
            }
        }
        // The follow-ups below are checked one after another, not as alternatives. A single close
        // can continue a suit purchase, refresh a rank panel and start a pay-box purchase in the
        // same call.
        if (SuitCharacterPanel.m_pInstance.m_bIsBuying)
        {
            SuitCharacterPanel.m_pInstance.Invoke_CandyNotEnoughBuyBtn();
        }
        if (SuitCharacterPanel.m_pInstance.BuySuitIAP)
        {
            SuitCharacterPanel.m_pInstance.Invoke_BuyNewSuitBtn();
            SuitCharacterPanel.m_pInstance.BuySuitIAP = false;
        }
        // Only the rank detail panel that is current has its buttons refreshed.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKDETAIL_PANEL)
        {
            RankDetailPanel.m_pIns.RefreshBtnShow();
        }
        else if (UILogic.m_pIns.CurPanelName == PANEL_NAME.FUNNYRANKDETAIL_PANEL)
        {
            FunnyRankDetailPanel.m_pIns.RefreshBtnShow();
        }

        // AutioBuyPayBox starts the pay-box purchase through CheckPayBoxTip, creating that tip if
        // needed. The flag is cleared after the call.
        if (ToBuyPayBox)
        {
            AutioBuyPayBox();
            ToBuyPayBox = false;
        }
        if (ToOpenLevelBox)
        {
            LevelChoicePanelLogic.m_pIns.AutoOpenBox();
            ToOpenLevelBox = false;
        }
    }


    public void Invoke_BuyMonthPackageBtn()
    {
        // Reads the saved flag rather than the cached field, so a purchase saved after Start is
        // still seen. A value of 1 returns before both the purchase and the sound.
        int HaveBuyMonthPackage = LocalInfoLogic.m_pIns.GetInt("HaveBuyMonthPackage", 0);
        if (HaveBuyMonthPackage == 1)
        {
            return;
        }
        PayManager.m_pIns.Invoke_BuyMonthPackage();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// The over-value and super buttons start their purchase with no local check, then play the
    /// button sound.
    /// </summary>
    public void Invoke_BuyOverValuePackageBtn()
    {
        PayManager.m_pIns.Invoke_BuyOverValuePackage();
        SoundController.m_pIns.PlaySoundByName("Button");

    }

    public void Invoke_BuySuperPackageBtn()
    {
        PayManager.m_pIns.Invoke_BuySuperPackage();
        SoundController.m_pIns.PlaySoundByName("Button");

    }


    //金币能量不足弹出购买界面
    #region  金币能量不足弹出购买界面

    private NeedMoreCoinCandyTip _needMoreCoinCandyTipObj;
    /// <summary>
    /// Shown by ShowNeedMoreCoinCandy and hidden by the exchange, purchase and cancel handlers
    /// below.
    /// </summary>
    public NeedMoreCoinCandyTip needMoreCoinCandyTipObj
    {
        get
        {
            if (null == _needMoreCoinCandyTipObj)
            {
                _needMoreCoinCandyTipObj = RegistTip<NeedMoreCoinCandyTip>("NeedMoreCoinCandyTip");
                _needMoreCoinCandyTipObj.Init(this);
            }
            return _needMoreCoinCandyTipObj;
        }
    }

    /// <summary>
    /// The pay type that Invoke_GetMoreCoinCandyYES purchases. It is set by code outside this file
    /// before the button is pressed.
    /// </summary>
    [HideInInspector] public PayType curBuyIndex;//购买支付的类型
    /// <summary>
    /// Written only by GetNeedGems, and passed to the need-more tip as the coin amount offered.
    /// </summary>
    int coinNum = 0;//兑换的金币数
    /// <summary>
    /// Exchange tier from 0 to 3, written by GetNeedGems. Invoke_GemExCoin and
    /// Invoke_GemExCoin4Suit use the last value written.
    /// </summary>
    int exchangeIndex = 0;
    public int ExchangeIndex
    {
        get { return exchangeIndex; }
        set { exchangeIndex = value; }
    }
    /// <summary>
    /// Invoke_GemExCoin sets this to true, and ExchangeSuccess sets it back to false within the
    /// same call when enough gems exist. It therefore stays true only when the exchange was
    /// refused, or until Invoke_GetMoreCoinCandyNO clears it.
    /// </summary>
    bool needExchangeCoin = false;
   /// <summary>
   ///兑换金币 
   /// </summary>
    public bool NeedExchangeCoin
    {
        get { return needExchangeCoin; }
        set { needExchangeCoin = value; }
    }

    /// <summary>
    /// 显示金币能量不足，需要的地方调用进行购买
    /// </summary>
    /// <param name="_type">Gold    type.</param>
    public void ShowNeedMoreCoinCandy(CURRENCY_TYPE _type, int _curCost)
    {
        // GetNeedGems also sets coinNum and ExchangeIndex, so it must run before coinNum is read
        // on the next line. Example: a cost of 30000 gives 120 gems, coinNum 55000 and
        // ExchangeIndex 2.
        int _needGems = GetNeedGems(_curCost);//兑换需要的金币
        needMoreCoinCandyTipObj.ShowNeedMoreCoinCandy(_type, _curCost, _needGems, coinNum);
    }

    //钻石兑换金币 4点击兑换完喜后-关闭金币兑换界面
    public void Invoke_GemExCoin()
    {
        // The need-more tip is hidden even when GemExchangeCoin refuses for lack of gems. In that
        // case the refusal is only logged.
        NeedExchangeCoin = true;
        GemExchangeCoin(ExchangeIndex);
        needMoreCoinCandyTipObj.Show(false);//兑换成功，关闭需要金币界面
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    //钻石兑换金币._关闭金币兑换界面
    public void Invoke_GemExCoin4Suit()
    {
        // Uses the tier from the last GetNeedGems call. The suit variant does not close the
        // need-more tip and checks gems with IsCurrencyEnoughNoPop.
        GemExCoin4Suit(ExchangeIndex);
    }

    /// <summary>
    /// //钻石兑换金币--套装界面
    /// </summary>
    /// <param name="_index">传兑换的档位ID</param>
    public void GemExCoin4Suit(int _index)
    {
        // Delegates the check and the exchange to GemExchangeCoin4SuitAbout, then plays the button
        // sound whether or not the exchange happened.
        GemExchangeCoin4SuitAbout(_index); 
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// 兑换需要的金币,当前需要金币
    /// </summary>
    /// <returns>The need gems.</returns>
    public int GetNeedGems(int _curCost)
	{
	    // Four tiers by cost: up to 10000 gives 30 gems, 10000 coins and index 0; up to 25000
	    // gives 60, 25000 and 1; up to 55000 gives 120, 55000 and 2; anything above gives 200,
	    // 98000 and 3. Zero or negative costs fall into tier 0, and 10001 is already tier 1.
	    // ExchangeSuccess charges from GemsMap at the chosen index, not from these numbers.
	    int _needGems = 0;
		if (_curCost <= 10000)
		{
		_needGems = 30;
		coinNum=10000;
		ExchangeIndex = 0;
		}
		else if(_curCost>10000&&_curCost<=25000)
		{
		_needGems = 60;
		coinNum=25000;
		ExchangeIndex = 1;
		}
		else if(_curCost>25000&&_curCost<=55000)
		{
		_needGems = 120;
		coinNum=55000;
		ExchangeIndex = 2;
		}
		else
		{
		_needGems = 200;
		coinNum=98000;
		ExchangeIndex = 3;
		}
        return _needGems;

	}

    /// <summary>
    /// 兑换需要的金币.传当前需要的金币
    /// </summary>
    /// <returns>The exchange coins.</returns>
    public int GetExchangeCoins(int _curCost)
    {
        // Uses the same thresholds as GetNeedGems and returns the tier's coin amount, but changes
        // no fields. Example: 25000 returns 25000, and 25001 returns 55000.
        if (_curCost <= 10000)
        {
            return 10000;
        }
        else if (_curCost > 10000 && _curCost <= 25000)
        {
            return 25000;
        }
        else if (_curCost > 25000 && _curCost <= 55000)
        {
            return 55000;
        }
        else
        {
            return 98000;
        }
    }

    /// <summary>
    /// Purchases whatever curBuyIndex was last set to.
    /// </summary>
    public void Invoke_GetMoreCoinCandyYES()
    {
        GetMoreCoinCandyYES(curBuyIndex);//购买
    }

    ///<summary>
    ///获取更多金币 4点击购买-关闭金币兑换界面
    /// </summary>
    public void GetMoreCoinCandyYES(PayType _payType)
    {
        // The tip is hidden before the store purchase starts, and no success or failure callbacks
        // are passed. Results come back through PayManager's own handling, such as ShowSuccessBuy.
        needMoreCoinCandyTipObj.Show(false);//点击去购买后需要金币界面消失
        SoundController.m_pIns.PlaySoundByName("Button");
        PayManager.m_pIns.callPluginPurchase(_payType, null, null);
    }
    public void Invoke_GetMoreCoinCandyNO()
    {
        // Cancelling clears every pending follow-up flag, so a later unrelated purchase success or
        // tip close does not resume the cancelled role exchange, coin exchange, level box or pay
        // box.
        SoundController.m_pIns.PlaySoundByName("Button");
        SuitCharacterPanel.m_pInstance.Buy2ExchangeRole = false;//所有金币能量不足界面的取消，均重置为false
        NeedExchangeCoin = false;
        ToOpenLevelBox = false;
        ToBuyPayBox = false;
        needMoreCoinCandyTipObj.Show(false);
    }
    #endregion

    /// <summary>
    /// 得到金币档位--按需刷新
    /// </summary>
    /// <returns>The index by coins need.</returns>
    /// <param name="_needCoins">Need coins.</param>
    public int ComputeIndexByCoinsNeed(int _needCoins)
    {
        // Same thresholds as GetNeedGems, but it returns only the tier and writes no fields.
        // Example: 55000 gives 2, and 55001 gives 3.
        int _index = 0;
        if (_needCoins <= 10000)
        {
            _index = 0;
        }
        else if (_needCoins > 10000 && _needCoins <= 25000)
        {
            _index = 1;
        }
        else if (_needCoins > 25000 && _needCoins <= 55000)
        {
            _index = 2;
        }
        else
        {
            _index = 3;
        }
        return _index;
    }
    //===============显示小车解锁成功之后===============
    private UnlockSuccessTip _unlockSuccessTipObj;
    /// <summary>
    /// Created without Init. HandRoleSucesss fills in its content each time it is shown.
    /// </summary>
    public UnlockSuccessTip unlockSuccessTipObj
    {
        get
        {
            if (null == _unlockSuccessTipObj)
            {
                _unlockSuccessTipObj = RegistTip<UnlockSuccessTip>("UnlockSuccessTip");
            }
            return _unlockSuccessTipObj;
        }

    }
    public void HandRoleSucesss(int _index)
    {
        // The role name comes from RolePropertyManager for the same index, and false is always
        // passed as the third argument. The character panel then refreshes its upgrade and unlock
        // state.
        unlockSuccessTipObj.HandRoleSucesss(_index, RolePropertyManager.m_pIns.GetRoleName(_index), false);
        CharacterPanelLogic.m_pIns.RefreshUpdateAndUnlockState();
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }
    public void Invoke_CloseHandRoleSucesssPanel()
    {
        // The shared callBack runs before the PK and rank checks, so anything it changes, such as
        // the current panel, affects those checks.
        if (callBack != null)
        {
            callBack.Invoke();
            callBack = null;
        }
        SoundController.m_pIns.PlaySoundByName("Button");
        if (IsShowPKIF && UILogic.m_pIns.CurPanelName == PANEL_NAME.PKENTERANCEPANEL)
        {
            IsShowPKIF = false;
            PKEntrancePanelLogic.m_pIns.ShowPKProgress();
        }
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKDETAIL_PANEL)
        {
            RankDetailPanel.m_pIns.RefreshBtnShow();
        }
        else if (UILogic.m_pIns.CurPanelName == PANEL_NAME.FUNNYRANKDETAIL_PANEL)
        {
            FunnyRankDetailPanel.m_pIns.RefreshBtnShow();
        }
    }
    public void Invoke_CloseConnectPanel()
    {
        // Closing this panel quits the application. Unity ignores Application.Quit in the editor.
        Application.Quit();
    }


    //===============显示请求网络数据失败，网络断开===============
    private RequestFailTip _requestFailTipObj;
    /// <summary>
    /// ShowRequestFailTip and Invoke_CloseRequestFailTip show and hide this tip.
    /// </summary>
    public RequestFailTip requestFailTipObj
    {
        get
        {
            if (null == _requestFailTipObj)
            {
                _requestFailTipObj = RegistTip<RequestFailTip>("RequestFailTip");
                _requestFailTipObj.Init(this);
            }
            return _requestFailTipObj;
        }
    }

    public void ShowRequestFailTip()
    {
        requestFailTipObj.Show(true);
    }

    public void Invoke_CloseRequestFailTip()
    {
        requestFailTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    //===============兑奖券===============
    private RedeemGiftFailedTip _redeemGiftFailedTipObj;
    /// <summary>
    /// Opened by OnRedeemGiftFailed when the message starts with "Error".
    /// </summary>
    public RedeemGiftFailedTip redeemGiftFailedTipObj
    {
        get
        {
            if (null == _redeemGiftFailedTipObj)
            {
                _redeemGiftFailedTipObj = RegistTip<RedeemGiftFailedTip>("RedeemGiftFailedTip");
                _redeemGiftFailedTipObj.Init(this);
            }
            return _redeemGiftFailedTipObj;
        }
    }

    private RedeemGiftNetFailedTip _redeemGiftNetFailedTipObj;
    /// <summary>
    /// Opened by OnRedeemGiftFailed for any other failure message.
    /// </summary>
    public RedeemGiftNetFailedTip redeemGiftNetFailedTipObj
    {
        get
        {
            if (null == _redeemGiftNetFailedTipObj)
            {
                _redeemGiftNetFailedTipObj = RegistTip<RedeemGiftNetFailedTip>("RedeemGiftNetFailedTip");
                _redeemGiftNetFailedTipObj.Init(this);
            }
            return _redeemGiftNetFailedTipObj;
        }
    }
    GiftAwardLogic _giftAwardLogic;
    /// <summary>
    /// The award logic is a component on the redeem success tip. Reading this creates that tip
    /// first if needed, and GetComponent then runs once.
    /// </summary>
    GiftAwardLogic giftAwardLogic
    {
        get
        {
            if (null == _giftAwardLogic)
            {
                _giftAwardLogic =
                    redeemGiftSuccessTipObj.GetComponent<GiftAwardLogic>();
            }
            return _giftAwardLogic;
        }
    }
    private RedeemGiftSuccessTip _redeemGiftSuccessTipObj;
    public RedeemGiftSuccessTip redeemGiftSuccessTipObj
    {
        get
        {
            if (null == _redeemGiftSuccessTipObj)
            {
                _redeemGiftSuccessTipObj = RegistTip<RedeemGiftSuccessTip>("RedeemGiftSuccessTip");
                _redeemGiftSuccessTipObj.Init(this);
            }
            return _redeemGiftSuccessTipObj;
        }
    }
    /// <summary>
    /// True while a redeem request is in flight. Invoke_ConfirmRedeemPanel ignores presses while it
    /// is set, and both result handlers clear it.
    /// </summary>
    bool bInGiftRedeem = false;

    string cdKey = string.Empty;

    /// <summary>
    /// The input is cleared after the tip is shown, so a code from the previous attempt never stays
    /// in the field.
    /// </summary>
    public void Invoke_OpenRedeemPanel()
    {
        redeemGiftTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("Button");
        redeemGiftTipObj.CDK.value = string.Empty;
    }
    /// <summary>
    /// The redeem panel's confirm: sends the typed code, one request at a time; an empty code is not sent.
    /// </summary>
    public void Invoke_ConfirmRedeemPanel()
    {
        // Trimming makes input of only spaces count as empty, so "  " is not sent and "AB12 " is
        // sent as "AB12".
        cdKey = redeemGiftTipObj.CDK.value.Trim();
        if (bInGiftRedeem || cdKey.Equals(string.Empty))
        {
            return;
        }
        // The guard is set before the request, so a second press before either callback arrives
        // returns early.
        bInGiftRedeem = true;
        SoundController.m_pIns.PlaySoundByName("Button");
        Singleton<ServerLogic>.Instance.RedeemGift(cdKey, OnRedeemGiftSuccess, OnRedeemGiftFailed);
    }
    public void Invoke_CloseRedeemPanel()
    {
        redeemGiftTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Binds the award map to GiftAwardLogic and runs InitShow with the flag. It does not open the
    /// success tip; SetAndPopGiftAwardTip does that.
    /// </summary>
    public void PopGiftAwardTip(IDictionary<ChipType, int> _map, bool _flag)
    {
        giftAwardLogic.Bind(_map);
        giftAwardLogic.InitShow(_flag);
    }

    /// <summary>
    /// Used by other code to show awards in the redeem success tip without going through a redeem
    /// request.
    /// </summary>
    public void SetAndPopGiftAwardTip(IDictionary<ChipType, int> _map, bool _flag)
    {
        PopGiftAwardTip(_map, _flag);
        redeemGiftSuccessTipObj.Show(true);
    }

    /// <summary>
    /// Parses "type:count" pairs separated by ';'. Example: "3:100;5:2;" gives type 3 → 100 and
    /// type 5 → 2, and the trailing empty segment is skipped. Segments without exactly one ':' are
    /// ignored. A non-numeric part makes int.Parse throw, and a repeated type makes Dictionary.Add
    /// throw.
    /// </summary>
    IDictionary<ChipType, int> getAwardMap(string _msg)
    {
        IDictionary<ChipType, int> _map = new Dictionary<ChipType, int>();
        string[] strs = _msg.Split(';');
        for (int i = 0; i < strs.Length; i++)
        {
            if (strs[i].Equals(string.Empty))
            {
                continue;
            }
            string[] _strs = strs[i].Split(':');
            if (_strs.Length == 2)
            {
                _map.Add((ChipType)int.Parse(_strs[0]), int.Parse(_strs[1]));
            }
        }
        return _map;
    }
    /// <summary>
    /// Grants the rewards rather than displaying them. The raw segments pass through PKLogic's
    /// CorrectAward first. Each remaining "type:count" segment is granted separately, with the type
    /// converted by Convert2EnumType, so a repeated type is simply granted twice.
    /// </summary>
    void AnalyseGift(string msg)
    {
        string[] strs =
            PKLogic.m_pIns.CorrectAward(msg.Split(';'));
        for (int i = 0; i < strs.Length; i++)
        {
            if (strs[i].Equals(string.Empty))
            {
                continue;
            }
            string[] _strs = strs[i].Split(':');
            if (_strs.Length == 2)
            {
                GameRunningData.m_pIns.AcceptReward(
                    _strs[0].Convert2EnumType<ChipType>(), int.Parse(_strs[1]));
            }
        }
    }

    void OnRedeemGiftSuccess(string msg)
    {
        bInGiftRedeem = false;
        // The message is parsed twice: once into a corrected map for display, then again in
        // AnalyseGift to grant the rewards. The award tip is bound before the input tip closes and
        // the success tip opens.
        PopGiftAwardTip(PKLogic.m_pIns.CorrectAward(getAwardMap(msg)), true);
        AnalyseGift(msg);
        redeemGiftTipObj.Show(false);
        redeemGiftSuccessTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    void OnRedeemGiftFailed(string msg)
    {
        // The guard is cleared first, so the user can try again after either kind of failure. The
        // input tip is closed before the failure tip opens.
        bInGiftRedeem = false;
        redeemGiftTipObj.Show(false);
        if (msg.StartsWith("Error"))
        {
            redeemGiftFailedTipObj.Show(true);
        }
        else
        {
            redeemGiftNetFailedTipObj.Show(true);
        }
    }



    //===============管理月基金折扣的每日提示===============
    private DisMonthPackageTip _disMonthTipObj;
    /// <summary>
    /// Created without Init. MonthTween reads its tween from here.
    /// </summary>
    private DisMonthPackageTip disMonthTipObj
    {
        get
        {
            if (null == _disMonthTipObj)
            {
                _disMonthTipObj = RegistTip<DisMonthPackageTip>("DisMonthPackageTip");
            }
            return _disMonthTipObj;
        }
    }

    private AllHeroPackageTip _allHeroPackageTipObj;
    /// <summary>
    /// Only reached through its backing field in this file, which GetAllHeroPackage and
    /// Invoke_CloseSuccessBuyAllHeroPop check for null.
    /// </summary>
    private AllHeroPackageTip allHeroPackageTipObj
    {
        get
        {
            if (null == _allHeroPackageTipObj)
            {
                _allHeroPackageTipObj = RegistTip<AllHeroPackageTip>("AllHeroPackageTip");
                _allHeroPackageTipObj.Init(this);
            }
            return _allHeroPackageTipObj;
        }
    }

    private AllHeroPackageSuccessTip _allHeroPackageSuccessTipObj;
    /// <summary>
    /// GetAllHeroPackage and Invoke_CloseSuccessBuyAllHeroPop show and hide this tip through the
    /// property, which creates it on first use.
    /// </summary>
    private AllHeroPackageSuccessTip allHeroPackageSuccessTipObj
    {
        get
        {
            if (null == _allHeroPackageSuccessTipObj)
            {
                _allHeroPackageSuccessTipObj = RegistTip<AllHeroPackageSuccessTip>("AllHeroPackageSuccessTip");
                _allHeroPackageSuccessTipObj.Init(this);
            }
            return _allHeroPackageSuccessTipObj;
        }
    }

    private NewYearPackageTip _newYearPackageTipObj;
    private NewYearPackageTip newYearPackageTipObj
    {
        get
        {
            if (null == _newYearPackageTipObj)
            {
                _newYearPackageTipObj = RegistTip<NewYearPackageTip>("NewYearPackageTip");
            }
            return _newYearPackageTipObj;
        }
    }
    public void HideNewYearPackage()
    {
        newYearPackageTipObj.Hide();
    }
    /// <summary>
    /// The tip's count is refreshed first. When _isOver is true it is then hidden through
    /// HideNewYearPackage.
    /// </summary>
    public void RefreshNewYearPackageNum(bool _isOver, int _showNum)
    {
        newYearPackageTipObj.RefreshNewYearPackageNum(_isOver, _showNum);
        if (_isOver)
        {
            HideNewYearPackage();
        }
    }

    /// <summary>
    /// Opens the tip created from "NewYearPackageTip" and starts TimeLimitActivityColdDown's
    /// package countdown.
    /// </summary>
    public void Invoke_OpenIconFacePackage()
    {
        newYearPackageTipObj.Show(true);
        TimeLimitActivityColdDown.instance.StartPackageNumDown();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    /// <summary>
    /// After the purchase, hides the tip and TimeLimitView's package button, and marks the
    /// countdown as over so it stops being offered.
    /// </summary>
    public void BuyPreferencePackageSuccess()
    {
        newYearPackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
        TimeLimitView.instance.IconFacePackageBtn_Obj.SetActive(false);
        TimeLimitActivityColdDown.instance.m_bIsCountDownOver = true;
    }
    /// <summary>
    /// Both close handlers only play the button sound.
    /// </summary>
    public void Invoke_CloseDiscountIconFacePackage()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
    }


    public void Invoke_CloseDisMonth()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    private LimitActivityTip _limitActivityTipObj;
    private LimitActivityTip limitActivityTipObj
    {
        get
        {
            if (null == _limitActivityTipObj)
            {
                _limitActivityTipObj = RegistTip<LimitActivityTip>("LimitActivityTip");
            }
            return _limitActivityTipObj;
        }

    }

    public void Invoke_OpenLimitActivityIntro()
    {
        // Nothing opens unless the activity is ticking and TimeLimitView allows entry. Both the
        // weekly and flash-award lists must also be non-empty, or the call returns silently.
        if (ActivityLogic.m_pIns.TickEnable == false
            || !TimeLimitView.instance.AllowEnter)
        {
            return;
        }
        if (ActivityLogic.m_pIns.WeeklyInfoLst.Count == 0
            || ActivityLogic.m_pIns.FlashAwardInfoLst.Count == 0)
        {
            return;
        }
        limitActivityTipObj.OpenLimitActivityTip(ActivityLogic.m_pIns);
    }

    //============支付界面=============
    private PayingTip _payingTipTipObj;
    /// <summary>
    /// Created with LoadTip, so it is not recorded in AllPackageParObjLst.
    /// </summary>
    public PayingTip PayingTipTipObj
    {
        get
        {
            if (null == _payingTipTipObj)
            {
                _payingTipTipObj = LoadTip<PayingTip>("PayingTip");
                _payingTipTipObj.Init(this);
            }
            return _payingTipTipObj;
        }

    }

    private VipTip _vipTipObj;
    /// <summary>
    /// Also created with LoadTip. ShowCurVipTipInfo and VipLevelInfpLittlePanel reach it here.
    /// </summary>
    private VipTip vipTipObj
    {
        get
        {
            if (null == _vipTipObj)
            {
                _vipTipObj = LoadTip<VipTip>("VipTip");
                _vipTipObj.Init(this);
            }
            return _vipTipObj;
        }
    }
    GameObject vipLevelInfpLittlePanel;
    /// <summary>
    /// Exposes the VIP tip's GameObject and creates the tip if needed. The reference is cached
    /// after the first read.
    /// </summary>
    public GameObject VipLevelInfpLittlePanel
    {
        get
        {
            if (null == vipLevelInfpLittlePanel)
            {
                vipLevelInfpLittlePanel = vipTipObj.gameObject;
            }
            return vipLevelInfpLittlePanel;
        }
    }

    private VipUpgradeSuccessTip _vipUpgradeSuccessTipObj;
    private VipUpgradeSuccessTip vipUpgradeSuccessTipObj
    {
        get
        {
            if (null == _vipUpgradeSuccessTipObj)
            {
                _vipUpgradeSuccessTipObj = RegistTip<VipUpgradeSuccessTip>("VipUpgradeSuccessTip");
                _vipUpgradeSuccessTipObj.Init(this);
            }
            return _vipUpgradeSuccessTipObj;
        }
    }

    private VipDailyGetAwardTip _vipDailyGetAwardTipObj;
    private VipDailyGetAwardTip vipDailyGetAwardTipObj
    {
        get
        {
            if (null == _vipDailyGetAwardTipObj)
            {
                _vipDailyGetAwardTipObj = RegistTip<VipDailyGetAwardTip>("VipDailyGetAwardTip");
                _vipDailyGetAwardTipObj.Init(this);
            }
            return _vipDailyGetAwardTipObj;
        }
    }

    /// <summary>
    /// Remembers the last requested buff type, so ShowVipUpgradeSuccess can show the tip again with
    /// the same type.
    /// </summary>
    VipBuffType curType = VipBuffType.Normal;
    public void ShowCurVipTipInfo(VipBuffType _tType)
    {
        // Returns early while the VIP info panel or the level-choice panel is open.
        if (VipSystemPanelLogic.m_pIns != null && VipSystemPanelLogic.m_pIns.m_bIsVipInfoPanel)
        {
            return;
        }
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHOICELEVEL_PANEL)
        {
            return;
        }
        // The type is recorded before the tutorial check. During a tutorial nothing is shown, but
        // ShowVipUpgradeSuccess later reuses this type. Vip levels outside 0 to 3 have no
        // ViplevelTagMap entry, and the lookup throws.
        curType = _tType;
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
            return;
        int _vipLevel = Singleton<VipRunningData>.Instance.CurVipLevel;

        Vip _vipInfo = Singleton<VipRunningData>.Instance.GetVipInfo(1);//默认取下一等级
        vipTipObj.ShowCurVipTipInfo(_tType, ViplevelTagMap[_vipLevel], _vipLevel, _vipInfo);
    }



    public void ShowVipUpgradeSuccess()
    {
        hasAcceptThisDayVipAward = false;
        // Uses the tag one level below the current level. Example: after reaching level 2 it shows
        // the level-1 entry, "Icon_Platinum Vip". The current VIP tip is then shown again with the
        // remembered type.
        vipUpgradeSuccessTipObj.ShowVipUpgradeSuccess(ViplevelTagMap[Singleton<VipRunningData>.Instance.CurVipLevel - 1]);
        ShowCurVipTipInfo(curType);
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    /// <summary>
    /// 当vip升级时调用 状态_state传false 点击领取按钮时调用 状态_state传true
    /// </summary>
    public void Invoke_CloseVipUpVipLevelSuccessPanel()
    {
        // Closing the upgrade popup leads into the daily award. ShowDailyGetAwardPanel(false) sets
        // DailyLogLogic's state, then acceptVipAward grants the award if it has not been taken
        // yet.
        vipUpgradeSuccessTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
        ShowDailyGetAwardPanel(false);
    }

    public void ShowDailyGetAwardPanel(bool _state = false)
    {
        // The state must be stored before acceptVipAward runs, which may open DailyLogLogic's
        // accumulated login award.
        Singleton<DailyLogLogic>.Instance.GetAwardstate = _state;
        acceptVipAward();
    }

    private VipGoldEXAwardTip _vipGoldEXAwardTipObj;
    /// <summary>
    /// Created on first read through RegistTip and initialised with Init(this).
    /// </summary>
    private VipGoldEXAwardTip vipGoldEXAwardTipObj
    {
        get
        {
            if (null == _vipGoldEXAwardTipObj)
            {
                _vipGoldEXAwardTipObj = RegistTip<VipGoldEXAwardTip>("VipGoldEXAwardTip");
                _vipGoldEXAwardTipObj.Init(this);
            }
            return _vipGoldEXAwardTipObj;
        }
    }

    /// <summary>
    /// Closing the daily award tip checks for the accumulated login award, the same call
    /// acceptVipAward makes when the award was already taken.
    /// </summary>
    public void Invoke_CloseDailyGetAwardPanel()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        //检测自动弹出机器
        Singleton<DailyLogLogic>.Instance.PopAddUpLogAward();
    }
    public void Invoke_ButtomVipTipBuy(System.Action _callback = null)
    {
        // At the highest VIP level the press does nothing, not even the sound.
        if (Singleton<VipRunningData>.Instance.IsMaxVipLevel)
        {
            return;
        }
        buyVip(_callback);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    #region 购买VIP
    private void buyVip(System.Action _callback)
    {
        // The collect event is recorded before the level switch, so it is recorded even when the
        // level has no purchase. Example: level 1 buys Item32. Levels other than 0, 1 or 2 log an
        // error and buy nothing.
        Singleton<CollectManager>.Instance.BuyVipCollect();
        switch (Singleton<VipRunningData>.Instance.CurVipLevel)
        {
            case 0:
                PayManager.m_pIns.callPluginPurchase(PayType.Item31, _callback, null);
                break;
            case 1:
                PayManager.m_pIns.callPluginPurchase(PayType.Item32, _callback, null);
                break;
            case 2:
                PayManager.m_pIns.callPluginPurchase(PayType.Item33, _callback, null);
                break;
            default:
                Debug.LogError("vip Upgrade Error!!!");
                break;
        }
    }
    #endregion

    /// <summary>
    /// Maps VIP levels 0 to 3 to icon names, and levels 2 and 3 share one icon. Any other key
    /// throws on lookup.
    /// </summary>
    IDictionary<int, string> ViplevelTagMap =
        new Dictionary<int, string>() { { 0, "Icon_Gold Vip" }, { 1, "Icon_Platinum Vip" }, { 2, "Icon_Diamonds Vip" }, {3,"Icon_Diamonds Vip"} };
    //============等待请求缓存动画===============
    private RequestCacheAnim _requestCacheAnimObj;
    /// <summary>
    /// Created with LoadTip and never registered in AllPackageParObjLst.
    /// </summary>
    public RequestCacheAnim requestCacheAnimObj
    {
        get
        {
            if (null == _requestCacheAnimObj)
            {
                _requestCacheAnimObj = LoadTip<RequestCacheAnim>("RequestCacheAnim");
            }
            return _requestCacheAnimObj;
        }
    }
    public bool IsCacheAnimShow = true;//数据缓存界面是否存在
    public bool IsCaching = true;//数据缓存界面是否存在
    /// <summary>
    /// The flag is updated before the tip is told, and the button sound plays both when showing and
    /// when hiding.
    /// </summary>
    public void ShowRequestCacheAnim(bool _state, bool _needMask = false)
    {
        IsCacheAnimShow = _state;
        requestCacheAnimObj.ShowRequestCacheAnim(_state, _needMask);
        SoundController.m_pIns.PlaySoundByName("Button");
    }



    //===============请求排行榜===============
    private RequestFailNewTip _requestFailNewTipObj;
    /// <summary>
    /// Standard request-failure tip. ShowRequestFail sets its text before showing it.
    /// </summary>
    private RequestFailNewTip requestFailNewTipObj
    {
        get
        {
            if (null == _requestFailNewTipObj)
            {
                _requestFailNewTipObj = RegistTip<RequestFailNewTip>("RequestFailNewTip");
                _requestFailNewTipObj.Init(this);
            }
            return _requestFailNewTipObj;
        }
    }
    //===============恶搞排行榜===============
    private RequestFailNewTip _funnyFailNewTipObj;
    /// <summary>
    /// A second RequestFailNewTip built from the "Tip_FunnyRankNotOpen" prefab, with no Init call.
    /// ShowFunnyFailTip shows it without setting any content.
    /// </summary>
    private RequestFailNewTip funnyFailNewTipObj
    {
        get
        {
            if (null == _funnyFailNewTipObj)
            {
                _funnyFailNewTipObj = RegistTip<RequestFailNewTip>("Tip_FunnyRankNotOpen");
            }
            return _funnyFailNewTipObj;
        }
    }

    public void ShowFunnyFailTip()
    {
        funnyFailNewTipObj.Show(true);
    }
    public void ShowRequestFail(string _str)
    {
        requestFailNewTipObj.SetContent(_str);
        requestFailNewTipObj.Show(true);
    }

    ///fail提示
    private FailTip _requestFailEndlessTip;
    /// <summary>
    /// Generic two-button failure tip. ShowFailTip fills its text and callbacks on every call.
    /// </summary>
    private FailTip requestFailEndlessTip
    {
        get
        {
            if (null == _requestFailEndlessTip)
            {
                _requestFailEndlessTip = RegistTip<FailTip>("RequestFailEndlessTip");
                _requestFailEndlessTip.Init(this);
            }
            return _requestFailEndlessTip;
        }
    }
    public void ShowFailTip(string _tip, string _content, string _btn1Content, string _btn2Content, string _btn1Tip,
    string _btn2Tip, System.Action _btn1CallBack = null, System.Action _btn2CallBack = null, FullBoxWarningTip _fullBoxWarningTip = null)
    {
        // Content and callbacks are set before Show, so the tip never appears with the previous
        // call's text. The callbacks and warning tip default to null.
        requestFailEndlessTip.InitContent(_tip, _content, _btn1Content, _btn2Content, _btn1Tip, _btn2Tip, _btn1CallBack
            , _btn2CallBack, _fullBoxWarningTip);
       requestFailEndlessTip.Show(true);
    }
    /// <summary>
    /// These masks are assigned in the inspector. If one is left unassigned, the Show methods below
    /// throw.
    /// </summary>
    [SerializeField]
    GameObject blackLastRankMask;
    [SerializeField]
    GameObject blackLastFunnyRankMask;

    public void ShowBlackLastRankMask(bool _state)
    {
        blackLastRankMask.SetActive(_state);
    }
    public void ShowBlackLastFunnyRankMask(bool _state)
    {
        blackLastFunnyRankMask.SetActive(_state);
    }

    private void OnEnable()
    {
        // The handler is added while the component is enabled and removed in OnDisable. A disabled
        // component therefore gets no date changes, and the static event does not keep a reference
        // to it.
        ServerTimeManager.OnDateChangeEvent += onDateChangeGetDailyAwardEventHandler;
    }

    private void OnDisable()
    {
        ServerTimeManager.OnDateChangeEvent -= onDateChangeGetDailyAwardEventHandler;
    }
    /// <summary>
    /// A new server date reopens the daily award and grants it at once if the VIP level is above 0.
    /// </summary>
    private void onDateChangeGetDailyAwardEventHandler(DateTime _newDate)
    {
        hasAcceptThisDayVipAward = false;
        acceptVipAward();
    }

    bool hasAcceptThisDayVipAward = false;
    /// <summary>
    /// Level 0 gets nothing. At level 1, the Panada fourth suit is unlocked once if still locked.
    /// The daily award is granted only once per hasAcceptThisDayVipAward cycle, which
    /// ShowVipUpgradeSuccess and a date change start anew.
    /// </summary>
    private void acceptVipAward()
    {
        if (Singleton<VipRunningData>.Instance.CurVipLevel == 0)
        {
            return;
        }
        //如果是熊猫逗的VIP1，解锁颜色
        if (Singleton<VipRunningData>.Instance.CurVipLevel == 1 &&
            Singleton<SuitManager>.Instance.SuitIsUnlock(HeroType.Panada, CLOTH_INDEX_TYPE.FOURTH) == false)
        {
            // The fourth Panada suit is unlocked with false as the last argument. The running
            // model is changed only when the main panel is not current and Panada is the current
            // hero; ChangeSuit is followed by SetHeroRender so the new suit is drawn.
            Singleton<SuitManager>.Instance.UnlockOneSuit(HeroType.Panada, CLOTH_INDEX_TYPE.FOURTH, false);
            //如果当前是熊猫逗
            if (UILogic.m_pIns.CurPanelName != PANEL_NAME.MAIN_PANEL && GameRunningData.m_pIns.CurHeroType == HeroType.Panada)
            {
                RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(CLOTH_INDEX_TYPE.FOURTH, false, true);
                RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();
            }
        }

        // The award map comes from GetVipInfo() with no argument, unlike the GetVipInfo(1) used
        // for the tip. It is shown in the daily tip first, then each pair is granted. When the
        // award was already taken, only the accumulated login award check runs.
        if (hasAcceptThisDayVipAward == false)
        {
            hasAcceptThisDayVipAward = true;
            IDictionary<ChipType, int> _vipAward = Singleton<VipManager>.Instance.GetVipAward(Singleton<VipRunningData>.Instance.GetVipInfo());
            vipDailyGetAwardTipObj.ShowVipAward(_vipAward);
            foreach (KeyValuePair<ChipType, int> _value in _vipAward)
            {
                GameRunningData.m_pIns.AcceptReward(_value);
            }
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
            //检测是否弹出自动获取的登陆奖励
            Singleton<DailyLogLogic>.Instance.PopAddUpLogAward();
        }
    }


    // 女神特权包
    private GoddesPackageTip _goddesPackageTipObj;
    /// <summary>
    /// Created without Init. Show takes two arguments here: whether to show it and whether it
    /// popped up automatically.
    /// </summary>
    private GoddesPackageTip goddesPackageTipObj
    {
        get
        {
            if (null == _goddesPackageTipObj)
            {
                _goddesPackageTipObj = RegistTip<GoddesPackageTip>("GoddesPackageTip");
            }
            return _goddesPackageTipObj;
        }
    }
    // 倍儿爽特权包
    private MrRightPackageTip _mrRightPackageTipObj;
    private MrRightPackageTip mrRightPackageTipObj
    {
        get
        {
            if (null == _mrRightPackageTipObj)
            {
                _mrRightPackageTipObj = RegistTip<MrRightPackageTip>("MrRightPackageTip");
            }
            return _mrRightPackageTipObj;
        }
    }
    public void ShowGodGoddesPackage(bool _autoPop = false)
    {
        // These flags read whether each hero's state equals HERO_STATE.UNLOCK. ShowGoddesPackage
        // and ShowMrRightPackage test the same conditions again before showing anything.
        bool _goddess = GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.BHMother].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK;
        bool _mrRight = GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.BHFather].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK;

        bool _shownIronFace = GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.IronFaceMan].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK;
        
        ///都购买过了 不弹
        /// 可以购买女神，不能购买倍儿爽
        /// 不能购买女神，可以购买倍儿爽
        /// 都能购买
        bool _mrRightLimit = (Singleton<RoleGiftManager>.Instance.EnableGodGift != default(RoleGiftEnableGodGiftType));
        // Each limit is true when RoleGiftManager's value differs from its enum's default.
        bool _goddessLimit = (Singleton<RoleGiftManager>.Instance.EnableGodnessGift != default(RoleGiftEnableGodnessGiftType));
        // With both limits set, Random.Range's integer maximum is exclusive. Range(0, 2) gives 0
        // or 1 and Range(0, 4) gives 0 to 3. With both heroes and iron face available, iron face
        // gets half the chances (2 or 3), while goddess (0) and MrRight (1) get a quarter each.
        // With only one of the two heroes, that package and iron face split evenly. With neither
        // hero, iron face is shown when available.
        if (_mrRightLimit && _goddessLimit)
        {
            if (!_goddess && !_mrRight)
            {
                if (_shownIronFace) { ShowIconFacePackage(_autoPop); }
            }
            else if (_goddess && !_mrRight)
            {
                if (_shownIronFace)
                {
                    int _roll = UnityEngine.Random.Range(0, 2);
                    if (_roll >= 1)
                    {
                        ShowIconFacePackage(_autoPop);
                    }
                    else
                    {
                        ShowGoddesPackage(_autoPop);
                    }
                }
                else
                {
                    ShowGoddesPackage(_autoPop);
                }
            }
            else if (!_goddess && _mrRight)
            {
                if (_shownIronFace)
                {
                    int _roll = UnityEngine.Random.Range(0, 2);
                    if (_roll >= 1)
                    {
                        ShowIconFacePackage(_autoPop);
                    }
                    else
                    {
                        ShowMrRightPackage(_autoPop);
                    }
                }
                else
                {
                    ShowMrRightPackage(_autoPop);
                }
            }
            else
            {
                if (_shownIronFace)
                {
                    int _roll = UnityEngine.Random.Range(0, 4);
                    if (_roll >= 2)
                    {
                        ShowIconFacePackage(_autoPop);
                    }
                    else if (_roll == 0)
                    {
                        ShowGoddesPackage(_autoPop);
                    }
                    else
                    {
                        ShowMrRightPackage(_autoPop);
                    }
                }
                else
                {
                    int _roll = UnityEngine.Random.Range(0, 2);
                    if (_roll == 0)
                    {
                        ShowGoddesPackage(_autoPop);
                    }
                    else
                    {
                        ShowMrRightPackage(_autoPop);
                    }
                }
            }
        }
        else if (_goddessLimit)
        {
            // When only the goddess limit is set, the goddess package is the sole choice, and it
            // shows only if the goddess condition holds. The MrRight-only branch below works the
            // same way.
            if (_goddess)
            {
                ShowGoddesPackage(_autoPop);
            }
        }
        else if (_mrRightLimit)
        {
            if (_mrRight)
            {
                ShowMrRightPackage(_autoPop);
            }
        }
    }
    /// <summary>
    /// Both close methods pass false for the second Show argument.
    /// </summary>
    public void CloseMrRightPackage()
    {
        mrRightPackageTipObj.Show(false, false);
    }
    public void CloseGoddesPackage()
    {
        goddesPackageTipObj.Show(false, false);
    }
    /// <summary>
    /// Returns whether the tip was shown, so callers can tell a skipped pop from a shown one.
    /// </summary>
    public bool ShowMrRightPackage(bool _autoPop = false)
    {
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.BHFather].RoleRunningInfoObj.HeroState
            == HERO_STATE.UNLOCK)
        {
            mrRightPackageTipObj.Show(true, _autoPop);
            return true;
        }
        return false;
    }
    public bool ShowGoddesPackage(bool _autoPop = false)
    {
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.BHMother].RoleRunningInfoObj.HeroState
            == HERO_STATE.UNLOCK)
        {
            goddesPackageTipObj.Show(true, _autoPop);
            return true;
        }
        return false;
    }

    private SummerPackageTip _summerPackageTipObj;
    /// <summary>
    /// Shown, hidden and updated through the three summer methods below. It is created without
    /// Init.
    /// </summary>
    private SummerPackageTip summerPackageTipObj
    {
        get
        {
            if (null == _summerPackageTipObj)
            {
                _summerPackageTipObj = RegistTip<SummerPackageTip>("SummerPackageTip");
            }
            return _summerPackageTipObj;
        }
    }
    public void ShowSummerPackage()
    {
        summerPackageTipObj.Show(true);
    }
    public void CloseSummerPackage()
    {
        summerPackageTipObj.Show(false);
    }
    public void UpdatePackageNumber(string _numStr)
    {
        summerPackageTipObj.UpdatePackageNumber(_numStr);
    }
    int gameTimes4Summer = 0;
    /// <summary>
    /// The counter wraps at 5. Setting 4 stores 4, while setting 5 or more stores 0 and clears
    /// CharacterPanelLogic's HaveShowSummerPack. Negative values are stored unchanged.
    /// </summary>
    public int GameTimes4Summer
    {
        get { return gameTimes4Summer; }
        set
        {
            if (value >= 5)
            {
                gameTimes4Summer = 0;
                CharacterPanelLogic.m_pIns.HaveShowSummerPack = false;
            }
            else
            {
                gameTimes4Summer = value;
            }
        }
    }


    #region 排行榜

    private RankEndTip _rankEndTipObj;
    /// <summary>
    /// Built from the "LastEndPop" prefab and created without Init.
    /// </summary>
    public RankEndTip RankEndTipObj
    {
        get
        {
            if (null == _rankEndTipObj)
            {
                _rankEndTipObj = RegistTip<RankEndTip>("LastEndPop");
            }
            return _rankEndTipObj;
        }
    }


    private NewRankOpenTip _newRankOpenTipObj;
    public NewRankOpenTip NewRankOpenTipObj
    {
        get
        {
            if (null == _newRankOpenTipObj)
            {
                _newRankOpenTipObj = RegistTip<NewRankOpenTip>("NewRankOpenTip");
            }
            return _newRankOpenTipObj;
        }
    }
    #endregion

    private CommonTip commonTipObj;
    /// <summary>
    /// Created and initialised with Init(this) on first read.
    /// </summary>
    public CommonTip CommonTipObj
    {
        get
        {
            if (null == commonTipObj)
            {
                commonTipObj = RegistTip<CommonTip>("CommonTip");
                commonTipObj.Init(this);
            }
            return commonTipObj;
        }
    }

    private ExchangeCoinSuccessTip exchangeCoinSuccessTipObj;
    public ExchangeCoinSuccessTip ExchangeCoinSuccessTipObj
    {
        get
        {
            if (null == exchangeCoinSuccessTipObj)
            {
                exchangeCoinSuccessTipObj = RegistTip<ExchangeCoinSuccessTip>("ExchangeCoinSuccessTip");
                exchangeCoinSuccessTipObj.Init(this);
            }
            return exchangeCoinSuccessTipObj;
        }
    }

    /// <summary>
    /// Did the exchange.
    /// </summary>
    /// <param name="_index">Index.</param>
    public void ExchangeSuccess(int _index)
    {
        // Each GemsMap entry is a pair: element 0 is the gem cost and element 1 the gold gained.
        // The gems are spent and the gold added without a balance check here, so callers check
        // first. An index missing from the map throws.
        IDictionary<int, CurrencyTypeValuePair[]> _map = Singleton<GameRunningInfo>.Instance.GemsMap;
        GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].UseCurrency
            (_map[_index][0].CurrencyValue);
        GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].AddCurrency
            (_map[_index][1].CurrencyValue);
        ExchangeCoinSuccessTipObj.ExchangeSuccess(_index, _map[_index][1].CurrencyValue);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
        // Clearing the flag here ends the exchange started by Invoke_GemExCoin. Analytics then
        // record the spent gems and the gold gained.
        NeedExchangeCoin = false;
        Singleton<CollectManager>.Instance.OnUseItem("棒棒糖", _map[_index][0].CurrencyValue.ToString(),"宝石兑换金币", _map[_index][1].CurrencyValue.ToString());
        Singleton<CollectManager>.Instance.GoldExchange(_map[_index][1].CurrencyValue.ToString());
    }
    public void GemExchangeCoin(int index)
    {
        // The two exchange entry points differ only in IsCurrencyEnough versus
        // IsCurrencyEnoughNoPop. When there are not enough gems, the refusal is only logged and
        // nothing is exchanged.
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(Singleton<GameRunningInfo>.Instance.GemsMap[index][0]))
        {
            Debug.LogError("Currency Not Enough!!!,index:" + index);
        }
        else
        {
            ExchangeSuccess(index);
        }
    }
    public void GemExchangeCoin4SuitAbout(int index)
    {
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnoughNoPop(Singleton<GameRunningInfo>.Instance.GemsMap[index][0]))
        {
            Debug.LogError("Currency Not Enough!!!,index:" + index);
        }
        else
        {
            ExchangeSuccess(index);
        }
    }

    /// <summary>
    /// After an exchange, any pending suit purchase is continued and its flag cleared. A pending
    /// role exchange is continued, but Buy2ExchangeRole stays set.
    /// </summary>
    public void Invoke_CloseExchangeSuccessPanel()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        if (SuitCharacterPanel.m_pInstance.BuySuitIAP)
        {
            SuitCharacterPanel.m_pInstance.Invoke_BuyNewSuitBtn();
            SuitCharacterPanel.m_pInstance.BuySuitIAP = false;
        }
        if (SuitCharacterPanel.m_pInstance.Buy2ExchangeRole)
        {
            SuitCharacterPanel.m_pInstance.Invoke_BuyNewRoleEnough();
        }
    }


    private CheckPayBoxTip _checkPayBoxTip;
    /// <summary>
    /// Created without Init. Show passes the box type, level progress and box straight to the tip.
    /// </summary>
    private CheckPayBoxTip checkPayBoxTipObj
    {
        get
        {
            if (null == _checkPayBoxTip)
            {
                _checkPayBoxTip = RegistTip<CheckPayBoxTip>("CheckPayBoxTip");
            }
            return _checkPayBoxTip;
        }
    }
    public void ShowCheckPayBoxPop(BOX_TYPE _type, int _levelProgress, PayBox _box)
    {
        checkPayBoxTipObj.Show(_type, _levelProgress, _box);
    }

    /// <summary>
    /// Triggered from Invoke_CloseSuccessBuy when ToBuyPayBox is set. Reading the property creates
    /// the tip first if needed.
    /// </summary>
    public void AutioBuyPayBox()
    {
        checkPayBoxTipObj.Invoke_PurchasePayBox();
    }

    /// <summary>
    /// Checks the backing field so a tip that was never created is not created here. Returns true
    /// only when a visible tip was hidden.
    /// </summary>
    public bool HideHighScoreShareTip()
    {
        if (_highScoreShareTipObj != null && _highScoreShareTipObj.gameObject.activeSelf)
        {
            _highScoreShareTipObj.Hide();
            return true;
        }
        return false;
    }
    private HighScoreShareTip _highScoreShareTipObj;
    public HighScoreShareTip HighScoreShareTipObj
    {
        get
        {
            if (_highScoreShareTipObj == null)
            {
                _highScoreShareTipObj = RegistTip<HighScoreShareTip>("HighScoreShareTip");
            }
            return _highScoreShareTipObj;
        }
    }



    #region 排行榜
    private RankAwardTip rankAwardTipObj;
    /// <summary>
    /// Created on first read without Init.
    /// </summary>
    public RankAwardTip RankAwardTipObj
    {
        get
        {
            if (null == rankAwardTipObj)
            {
                rankAwardTipObj = RegistTip<RankAwardTip>("RankAwardTip");
            }
            return rankAwardTipObj;
        }
    }
    #endregion

    #region 特价弹窗
    private SpecialOfferPackageTip _specialOfferPackageTipObj;
    /// <summary>
    /// Built from the "SpecialOffer_Package" prefab without Init. ShowSpecialOfferPackage opens it
    /// through this property.
    /// </summary>
    public SpecialOfferPackageTip SpecialOfferPackageTipObj
    {
        get
        {
            if (null == _specialOfferPackageTipObj)
            {
                _specialOfferPackageTipObj = RegistTip<SpecialOfferPackageTip>("SpecialOffer_Package");
            }
            return _specialOfferPackageTipObj;
        }
    }
    #endregion
}
