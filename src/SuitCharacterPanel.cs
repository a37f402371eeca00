/*
 * Handles the purchase pop-ups for roles and their suits. It opens the unlock-role tip and the
 * buy-suit tip, each made on first use, builds the prompt text when coins or gems fall short, and
 * runs the buy buttons. GetCurrencyNotEnoughtStr must run before the not-enough buttons, since it
 * sets needExchange, enoughToEx, the needed coin counts and the pay type those buttons use. With
 * enough currency, the price is spent, the role activated, analytics sent and suits unlocked
 * through SuitManager; otherwise a platform purchase starts through PayManager. The role, cloth
 * and suit chosen by a pop-up are kept in fields until its button is pressed.
 */
using System.Collections.Generic;
using UnityEngine;

public class SuitCharacterPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance; SuitManager reaches RoleNameMap through it, so this
    /// object must have woken before any suit is unlocked.
    /// </summary>
    public static SuitCharacterPanel m_pInstance = null;
    private void Awake()
    {
        m_pInstance = this;
    }

   

    private UnlockNewRoleTip _unlockNewRoleTip;
    /// <summary>
    /// Created through PopPackageLogic and bound to this panel on first get; later gets return the
    /// same tip.
    /// </summary>
    public UnlockNewRoleTip unlockNewRoleTip
    {
        get
        {
            if (null == _unlockNewRoleTip)
            {
                _unlockNewRoleTip = PopPackageLogic.m_pIns.RegistTip<UnlockNewRoleTip>("BuyNewHeroTip");

                _unlockNewRoleTip.Init(this);
            }

            return _unlockNewRoleTip;
        }
    }

    [HideInInspector]
    public CurrencyTypeValuePair[] buyTwoCurrency;
    private Cloth clothInfo;
    private int role;
    private bool enoughExchangTwo;//买二合一的时候用的
    private int curNeedCoin4Role;//只买人
    public int curNeedCoin4Two;//两样的
    /// <summary>
    /// Set true only when the bundle's platform purchase starts; cleared when a prompt is built or
    /// the bundle button runs.
    /// </summary>
    public bool m_bIsBuying = false;

    /// <summary>
    /// True after a role-and-suit bundle buy, false after a role-only buy.
    /// </summary>
    public bool PurchaseBothRoleAndCloth = false;
    /// <summary>
    /// Cast to PayType for the suit's platform purchase when currency is short.
    /// </summary>
    public int curBuyIndex2Suit = 0;
    private PayType curBuyIndex2Two = PayType.Item9;
    private PayType curBuyIndex2Role = PayType.Item9;
    /// <summary>
    /// One gem pack: real-money price, gems received, the platform pay type and a number kept for
    /// statistics.
    /// </summary>
    public struct SuitPayStru
    {
        public int NeedMoney;
        public int CouldGetCandy;
        public PayType ThePayType;
        public int PayTypeNum; //用来加统计
        public SuitPayStru(int _needMoney, int _couldGetCandy, PayType _payType, int _payTypeNum)
        {
            NeedMoney = _needMoney;
            CouldGetCandy = _couldGetCandy;
            ThePayType = _payType;
            PayTypeNum = _payTypeNum;
        }
    }
    private bool buy2ExchangeRole;//没钱的情况是否买装备，装备
    public bool BuySuitIAP = false;
    /// <summary>
    /// Four packs keyed 1 to 4, rising in both price and gems.
    /// </summary>
    private static readonly IDictionary<int, SuitPayStru> SuitPayMap = new Dictionary<int, SuitPayStru>() {
        { 1, new SuitPayStru(5,20,PayType.Item9,9) },
		{ 2, new SuitPayStru(15,100,PayType.Item10,10) },
        { 3, new SuitPayStru(20,150,PayType.Item11,11) },
        { 4, new SuitPayStru(30,250,PayType.Item23,17) }
    };
    /// <summary>
    /// Picks a pack tier from a gem amount by bands: up to 20 is tier 1, 21 to 100 tier 2, 101 to
    /// 150 tier 3, anything above tier 4. Zero and negative amounts fall in tier 1. E.g. 120 gives
    /// tier 3, price 20 for 150 gems.
    /// </summary>
    public SuitPayStru GetSuitPay(int curNeedGem)
    {
        if (curNeedGem <= 20)
        {
            return SuitPayMap.GetValueByKey(1, default(SuitPayStru));
        }
        else if(curNeedGem > 20 && curNeedGem <= 100)
        {
            return SuitPayMap.GetValueByKey(2, default(SuitPayStru));
        }
        else if (curNeedGem > 100 && curNeedGem <= 150)
        {
            return SuitPayMap.GetValueByKey(3, default(SuitPayStru));
        }
        else
        {
            return SuitPayMap.GetValueByKey(4, default(SuitPayStru));
        }
    }

    private BuyNewSuitTip _buyNewSuitTipObj;
    public BuyNewSuitTip buyNewSuitTipObj {
        get {
            if (null == _buyNewSuitTipObj) {
                _buyNewSuitTipObj = PopPackageLogic.m_pIns.RegistTip<BuyNewSuitTip>("BuyNewSuitTip");

                _buyNewSuitTipObj.Init(this);
            }

            return _buyNewSuitTipObj;
        }
    }
    /// <summary>
    /// Only sets the role the next buy action works on; opens nothing.
    /// </summary>
    public void SwitchRole(int _roleType) {
        role = _roleType;
    }
    public bool Buy2ExchangeRole
    {
        get { return buy2ExchangeRole; }
        set { buy2ExchangeRole = value; }
    }

    #region 穿戴提示/解锁成功
    /// <summary>
    /// Display names for role types 1 to 8, used in tips and analytics; indexing a role outside
    /// these keys throws KeyNotFoundException.
    /// </summary>
    public IDictionary<int, string> RoleNameMap = new Dictionary<int, string>() {
        { 1, "大头儿子" },
        { 2, "小头爸爸" },
        { 3, "围裙妈妈" },
        { 4, "棉花糖" },
        { 5, "小明" },
        { 6, "美仙老师" },
        { 7, "铁面侠" },
        { 8, "熊猫嘟嘟" },

    };
    /// <summary>
    /// Caches the role, its SECOND cloth and the bundle price so the bundle buttons can act once
    /// the player decides.
    /// </summary>
    public void ShowUnlockNewRolePop(int _role)
    {
        role = _role;
        clothInfo =Singleton<ClothInfo>.Instance.GetClothInfo(_role, CLOTH_INDEX_TYPE.SECOND);
        buyTwoCurrency = GameRunningData.m_pIns.ComputeUnlockNeed(_role, clothInfo);

        unlockNewRoleTip.ShowUnlockNewRolePop(_role, RoleNameMap[_role], clothInfo);
    }
    /// <summary>
    /// Builds the shortage message and records, split by _isBuyRole, the coin amount and pay type
    /// the matching button will use.
    /// </summary>
    public string GetCurrencyNotEnoughtStr(CURRENCY_TYPE _curType, int _currency, bool _isBuyRole)
    { 
        m_bIsBuying = false;
        int _needIap = 0;
        int _needMoney = 0;
        string _showStr = string.Empty;
        // Coin shortage: missing coins are got by exchanging gems. _needGem is the gem price of
        // those coins; minus the gems held it gives the gems still to buy. Zero or less means the
        // held gems cover it, so only the exchange text is shown.
        if (_curType == CURRENCY_TYPE.COIN)//如果金币不够，兑换赠送之后依然不够，否则金币购买并给棒棒糖
        {
            needExchange = true;
            if (_isBuyRole)
            {
                curNeedCoin4Role = _currency;
            }
            else
            {
                curNeedCoin4Two = _currency;
            }
            int _needGem = PopPackageLogic.m_pIns.GetNeedGems(_currency);
            int _exChangeCoins = PopPackageLogic.m_pIns.GetExchangeCoins(_currency);
            int _curNeedIap = _needGem - GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
            if (_curNeedIap <= 0)
            {
                if (_isBuyRole)
                {
                    enoughToEx = true;
                }
                else
                {
                    enoughExchangTwo = true;
                }
                _showStr = "金币不足，使用" + _needGem + "棒棒糖兑换" + _exChangeCoins + "金币";
            }
            else
            {
                // Otherwise the gem shortfall picks the pack. E.g. needing 80 gems with 30 held
                // leaves 50, tier 2, so the text offers 15 for 100 gems plus the exchange.
                if (_isBuyRole)
                {
                    enoughToEx = false;
                    curBuyIndex2Role = GetSuitPay(_curNeedIap).ThePayType;
                }
                else
                {
                    enoughExchangTwo = false;
                    curBuyIndex2Two = GetSuitPay(_curNeedIap).ThePayType;
                }

                _needIap = GetSuitPay(_curNeedIap).NeedMoney;
                int _couldGetCandy = GetSuitPay(_curNeedIap).CouldGetCandy;
                _showStr = "金币不足，花费" + _needIap + "元购买" + _couldGetCandy + "棒棒糖，并兑换" + _exChangeCoins + "金币";
            }
        }
        else
        {
            // Gem shortage: _currency is the gem amount and picks the pack directly; _needIap here
            // holds the gems that pack gives.
            needExchange = false;
            _needMoney = GetSuitPay(_currency).NeedMoney;
            _needIap = GetSuitPay(_currency).CouldGetCandy;
            if (_isBuyRole)
            {
                curBuyIndex2Role = GetSuitPay(_currency).ThePayType;
            }else
            {
                curBuyIndex2Two = GetSuitPay(_currency).ThePayType;
            }
            _showStr = "棒棒糖不足，是否花费￥" + _needMoney + " 购买;" + _needIap;
        }
        return _showStr;
    }
    /// <summary>
    /// Maps a coin amount to exchange index 0 to 3 by bands: up to 10000, up to 25000, up to 55000,
    /// above. E.g. 30000 coins gives 2.
    /// </summary>
    private int getNeedGemIAP(int _needCoins)
    {
        int _iapIndex = -1;
        if (_needCoins <= 10000)
        {
            _iapIndex = 0;
        }
        else if (_needCoins > 10000 && _needCoins <= 25000)
        {
            _iapIndex = 1;
        }
        else if (_needCoins > 25000 && _needCoins <= 55000)
        {
            _iapIndex = 2;
        }
        else 
        {
            _iapIndex = 3;
        }
        return _iapIndex;
    }
    /// <summary>
    /// Bundle buy when short: runs the coin exchange if the prompt called for one, then buys at
    /// once if currency now covers buyTwoCurrency, else starts the platform purchase with the pay
    /// type set by the prompt.
    /// </summary>
    public void Invoke_CandyNotEnoughBuyBtn()
    {
        //购买棒棒糖
        PurchaseBothRoleAndCloth = true;
        Buy2ExchangeRole = false;
        m_bIsBuying = false;

        //使用兑换
        if (needExchange)
        {
            // Cleared before exchanging so a second press does not exchange again.
            needExchange = false;        
            PopPackageLogic.m_pIns.GemExchangeCoin4SuitAbout(getNeedGemIAP(curNeedCoin4Two));
        }

        if (ExMethod.IsCurrencyEnoughForDT(GameRunningData.m_pIns.CurrencyInfoMap, buyTwoCurrency))
        {
            Invoke_CandyEnoughBuyBtn();
        }
        else
        {
            m_bIsBuying = true;
            PayManager.m_pIns.callPluginPurchase(curBuyIndex2Two, null, null);
            SoundController.m_pIns.PlaySoundByName("Button");
        }       
    }
    /// <summary>
    /// Spends the bundle price, activates the role and hero, shows the role success tip, then
    /// unlocks SECOND and dresses it on the current model.
    /// </summary>
    public void Invoke_CandyEnoughBuyBtn()
    {
        PurchaseBothRoleAndCloth = true;
        Buy2ExchangeRole = false;
        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, buyTwoCurrency);
        GameRunningData.m_pIns.LoadedHeroInfoMap[role].RoleRunningInfoObj.ChangeState(GameLogicNew.RoleLogicNew.HERO_STATE.ACTIVE);
        GameRunningData.m_pIns.ActiveHero(role);
        PopPackageLogic.m_pIns.HandRoleSucesss(role);
        int _useCountCandy = 0;
        // Only the first GEM entry is reported to analytics; zero if the price has no gems.
        for (int i = 0; i < buyTwoCurrency.Length; i++)
        {
            if (buyTwoCurrency[i].CurrencyType == CURRENCY_TYPE.GEM)
            {
                _useCountCandy = buyTwoCurrency[i].CurrencyValue;
                break;
            }
        }
        string _curRoleSuitName = RoleNameMap[role] + "的" + Singleton<ClothInfo>.Instance.GetClothInfo(role, CLOTH_INDEX_TYPE.SECOND).ClothName;
        Singleton<CollectManager>.Instance.OnUseItem("棒棒糖", _useCountCandy.ToString(), "角色+服装" + _curRoleSuitName, 1 + "");
        Singleton<CollectManager>.Instance.OnSelfItem("12", RoleNameMap[role]);
        Singleton<CollectManager>.Instance.RoleUnlockSuccess(RoleNameMap[role]);
        //预览
        if (Singleton<SuitManager>.Instance.PreviewSuit(role) != CLOTH_INDEX_TYPE.SECOND)
        {
            SuitPreviewLogic.m_pIns.AutomaticPreview(CLOTH_INDEX_TYPE.SECOND);
        }
        
        // Without _isDress, SECOND stays worn after unlocking and the success tip may show.
        Singleton<SuitManager>.Instance.UnlockOneSuit(role, CLOTH_INDEX_TYPE.SECOND);
        RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(CLOTH_INDEX_TYPE.SECOND, false, false);
        RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();
        SuitPreviewLogic.m_pIns.UpdateSuitAboutShow(role, CLOTH_INDEX_TYPE.SECOND);
    }

    /// <summary>
    /// Buys the role alone: spends its own price from ComputeUnlockNeed, sets it ACTIVE and sends
    /// analytics.
    /// </summary>
    public void Invoke_BuyNewRoleEnough()
    {
        PurchaseBothRoleAndCloth = false;
        Buy2ExchangeRole = false;
        CurrencyTypeValuePair[] _pairArr = GameRunningData.m_pIns.ComputeUnlockNeed(role);
        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, _pairArr);
        GameRunningData.m_pIns.LoadedHeroInfoMap[role].RoleRunningInfoObj.ChangeState(GameLogicNew.RoleLogicNew.HERO_STATE.ACTIVE);
        int _useCountCandy = 0;
        // No break here, so the last GEM entry is the one reported.
        for (int i = 0; i < _pairArr.Length; i++)
        {
            if (_pairArr[i].CurrencyType == CURRENCY_TYPE.GEM)
            {
                _useCountCandy = _pairArr[i].CurrencyValue;
            }
        }
        NewRoleConfig _curConfig = RolePropertyManager.m_pIns.GetRoleConfig(role);
        // Chips still missing for the role, reported only when some are owned; e.g. 30 needed with
        // 12 owned reports 18.
        int _buyChipNumber = _curConfig.ChipCountNeed - GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[_curConfig.RoleChip].ItemCount;
        if (GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[_curConfig.RoleChip].ItemCount != 0)
        {
            Singleton<CollectManager>.Instance.OnUseItem("棒棒糖", _useCountCandy.ToString(), RoleNameMap[role] + "购买碎片数_" + _buyChipNumber, 1 + "");
            
             Singleton<CollectManager>.Instance.RoleChipBuySuccess(RoleNameMap[role], _buyChipNumber + "");
        }
        
        Singleton<CollectManager>.Instance.OnUseItem("棒棒糖", _useCountCandy.ToString(),RoleNameMap[role], 1 + "");
        Singleton<CollectManager>.Instance.OnSelfItem("12", RoleNameMap[role]);
        Singleton<CollectManager>.Instance.RoleBuySuccess(RoleNameMap[role]);
        Singleton<CollectManager>.Instance.RoleUnlockSuccess(RoleNameMap[role]);
        // In the character panel the hero is activated; if its previewed suit is locked the
        // buy-suit pop-up follows, otherwise the role success tip shows.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {
            GameRunningData.m_pIns.ActiveHero(role);
        }        
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {
            CLOTH_INDEX_TYPE _selectCloth = Singleton<SuitManager>.Instance.PreviewSuit(role);
            if (!Singleton<SuitManager>.Instance.SuitIsUnlock(role, _selectCloth))
            {//如果背包状态不对，这边就自动刷新了
                CharacterPanelLogic.m_pIns.RefreshUpdateAndUnlockState();
                SoundController.m_pIns.PlaySoundByName("GetProp");
                ShowBuyNewSuitPop(role, _selectCloth);
            }
            else
                PopPackageLogic.m_pIns.HandRoleSucesss(role);
        }
        else
        {
            PopPackageLogic.m_pIns.HandRoleSucesss(role);
        }
    }
    /// <summary>
    /// Role-only buy when short: a gem shortage goes to the platform purchase, a coin shortage
    /// covered by held gems exchanges and buys at once, and otherwise the pack and its exchange
    /// index go to PopPackageLogic's buy-more flow.
    /// </summary>
    public void Invoke_BuyNewRoleNotEnough()
    {
        PurchaseBothRoleAndCloth = false;
        Buy2ExchangeRole = true;
        UnLockCharacterWin.m_pInstance.curBuyRoleIndex = role;

        if (!needExchange) {
            PayManager.m_pIns.callPluginPurchase(curBuyIndex2Role, null, null);
        }else if (enoughToEx) {
            PopPackageLogic.m_pIns.ExchangeIndex = getNeedGemIAP(curNeedCoin4Role);
            PopPackageLogic.m_pIns.Invoke_GemExCoin4Suit();
            Invoke_BuyNewRoleEnough();
        }else{
			// Pack pay types map to exchange indexes 0 to 3 in tier order; any other pay type
			// leaves ExchangeIndex as it was.
			if (curBuyIndex2Role == PayType.Item9) {
                PopPackageLogic.m_pIns.ExchangeIndex = 0;
            }else if (curBuyIndex2Role == PayType.Item10) {
                PopPackageLogic.m_pIns.ExchangeIndex = 1;
            }else if (curBuyIndex2Role == PayType.Item11) {
                PopPackageLogic.m_pIns.ExchangeIndex = 2;
            }else if (curBuyIndex2Role == PayType.Item23) {
                PopPackageLogic.m_pIns.ExchangeIndex = 3;
            }
			
            PopPackageLogic.m_pIns.curBuyIndex = curBuyIndex2Role;
            PopPackageLogic.m_pIns.Invoke_GetMoreCoinCandyYES();
        }
    }
    #endregion


    #region 购买新装备提示
    /// <summary>
    /// Stores role, suit and cloth for Invoke_BuyNewSuitBtn and opens the suit tip with the current
    /// currency.
    /// </summary>
    public void ShowBuyNewSuitPop(int _role, CLOTH_INDEX_TYPE _suit)
    {
        role = _role;
        suit = _suit;
        clothInfo = Singleton<ClothInfo>.Instance.GetClothInfo(_role, _suit);
        buyNewSuitTipObj.ShowBuyNewSuitPop(_role, _suit, RoleNameMap[_role], clothInfo, GameRunningData.m_pIns.CurrencyInfoMap);     
    }
    private CLOTH_INDEX_TYPE suit;
    /// <summary>
    /// If the stored suit's price is affordable, spends it, unlocks the suit and logs the purchase.
    /// </summary>
    public void Invoke_BuyNewSuitBtn()
    {
        if (ExMethod.IsCurrencyEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap, new CurrencyTypeValuePair(clothInfo.PriceType, clothInfo.PriceValue)))
        {
            PopPackageLogic.m_pIns.NeedExchangeCoin = false;
            ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, new CurrencyTypeValuePair(clothInfo.PriceType, clothInfo.PriceValue));
            Singleton<SuitManager>.Instance.UnlockOneSuit(role, suit);
            string _curRoleAndSuitName = RoleNameMap[role] + "的" + Singleton<ClothInfo>.Instance.GetClothInfo(role, suit).ClothName;
            Singleton<CollectManager>.Instance.OnUseItem("棒棒糖", clothInfo.PriceValue.ToString(), _curRoleAndSuitName, 1 + "");
            Singleton<CollectManager>.Instance.SuitBuySuccess(RoleNameMap[role], Singleton<ClothInfo>.Instance.GetClothInfo(role, suit).ClothName);
            // UI and model updates are skipped in the rank detail panel. The model is re-dressed
            // only when the role is the hero the run uses.
            if (UILogic.m_pIns.CurPanelName != PANEL_NAME.RANKDETAIL_PANEL)
            {
                if (role == GameRunningData.m_pIns.CurHeroType)
                {
                    RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(suit, false, true);
                    RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();
                }            
                CharacterPanelLogic.m_pIns.AutoCancelFullSee();
                CharacterPanelLogic.m_pIns.ShowUnlockPanel(role);
                SuitPreviewLogic.m_pIns.UpdateSuitAboutShow(role, suit);
            }
        }
        else
        {
            // Not affordable: flags BuySuitIAP and starts the platform purchase with
            // curBuyIndex2Suit.
            BuySuitIAP = true;
            PayManager.m_pIns.callPluginPurchase((PayType)curBuyIndex2Suit, null, null);
        }
    }
    #endregion
    /// <summary>
    /// Opens the suit pop-up for the role and suit previewed in the character panel, after clearing
    /// UnLockCharacterWin's role-purchase flag.
    /// </summary>
    public void Invoke_CharacterPanelBuySuitBtn()
    {
        UnLockCharacterWin.m_pInstance.buyRoleIAP = false;
        int _selectRole = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        ShowBuyNewSuitPop(_selectRole, Singleton<SuitManager>.Instance.PreviewSuit(_selectRole));
    }


    /// <summary>
    /// Set by GetCurrencyNotEnoughtStr for role buys: true when held gems cover the coin exchange.
    /// </summary>
    public bool enoughToEx;
    /// <summary>
    /// True after a coin-shortage prompt, false after a gem one; decides whether the not-enough
    /// buttons exchange gems for coins.
    /// </summary>
    private bool needExchange;
}
