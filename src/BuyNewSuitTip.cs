/*
 * Confirmation popup for buying one suit. ShowBuyNewSuitPop fills the labels from the Cloth
 * record. It then checks whether the balance in the suit's price currency covers the price and
 * switches between the enough and not-enough layouts. For a gem shortfall it asks
 * SuitCharacterPanel for a pay option that covers the missing amount, and it may show the pig-gift
 * ad, which pushes the buttons lower. The buy button is rebound on every show to
 * Invoke_BuyNewSuitBtn, which hands the purchase to SuitCharacterPanel. Init must run before any
 * show, because it supplies that panel.
 */
using UnityEngine;
using GameLogicNew;

public class BuyNewSuitTip : MonoBehaviour
{
    public GameObject BuySuitCandyNotEnoughObj;
    public GameObject BuySuitCandyEnoughObj;
    public UILabel SuitTxt;
    public UISprite SuitIcon;
    public UILabel SuitSpecialEff;
    public UILabel CandyNum;
    public UILabel BuySuitNeedCandyToBuy, CandyTxt;
    public UILabel BuySuitNeedCandyToBuy4B, CandyTxt4B;
    public UILabel BuySuitNeedCandyToBuy4C, CandyTxt4C;

    public UISprite BuySuitCurrencyIcon;
    public GameObject PigADObj;
    public Transform NoButtonObj;


    private SuitCharacterPanel suitCharacterPanel;

    public UIButton BuyButton;

    private bool needExchange = false;

    public void Init(SuitCharacterPanel _suitCharacterPanel)
    {
        suitCharacterPanel = _suitCharacterPanel;

        // Adds this popup's currency icon to the list kept by SuitPreviewLogic.
        SuitPreviewLogic.m_pIns.CurrencyIconLst.Add(BuySuitCurrencyIcon);
    }

    public void ShowBuyNewSuitPop(int _role, CLOTH_INDEX_TYPE _suit, string _roleName, Cloth _suitInfo, System.Collections.Generic.IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        gameObject.SetActive(true);
        // Button positions are reset on every show because the pig-gift branch of an earlier show
        // may have moved them down.
        BuyButton.transform.localPosition = new Vector3(97, -119, 0);
        NoButtonObj.localPosition = new Vector3(-133, -212, 0);

        int needCandy = 0;
        CURRENCY_TYPE currencyType = CURRENCY_TYPE.GEM;

        ExMethod.SetText(SuitTxt, _suitInfo.ClothName);
        // Suits whose owning role type is MeiXian or later draw from the second big-icon atlas;
        // all others draw from the first.
        ExMethod.SetAtlas(SuitIcon, Singleton<SuitManager>.Instance.GetRoleTypeBySuitType(_suitInfo.ClothType) >= HeroType.MeiXian ? ATLAS_TYPE.SUIT_BIG_ICON2 : ATLAS_TYPE.SUIT_BIG_ICON1);
        SuitIcon.spriteName = "Big_" + _suitInfo.ClothType;
        ExMethod.SetText(SuitSpecialEff, _suitInfo.ClothDesc + "!");
        needCandy = _suitInfo.PriceValue;
        currencyType = _suitInfo.PriceType;
        ExMethod.SetText(CandyNum, "x" + needCandy);
        // needCandy becomes the shortfall: a price of 60 with a balance of 25 leaves 35. It is
        // zero or negative when the balance is enough, but it is only read in the not-enough
        // branch.
        needCandy -= _currencyInfoMap[currencyType].CurrencyValue;

        if (ExMethod.IsCurrencyEnoughNoPop(_currencyInfoMap, new CurrencyTypeValuePair(_suitInfo.PriceType, _suitInfo.PriceValue)))
        {
            BuySuitCandyNotEnoughObj.SetActive(false);
            BuySuitCandyEnoughObj.SetActive(true);
        }
        else
        {
            BuySuitCandyNotEnoughObj.SetActive(true);
            PigADObj.SetActive(false);
            BuySuitCandyEnoughObj.SetActive(false);
            int tempCandy = 0;
            int needMoney = 0;

            if (currencyType == CURRENCY_TYPE.GEM)
            {
                // GetSuitPay is called three times with the same shortfall. Its pay type is stored
                // in curBuyIndex2Suit so the panel knows which option to buy later.
                tempCandy = suitCharacterPanel.GetSuitPay(needCandy).CouldGetCandy;
                needMoney = suitCharacterPanel.GetSuitPay(needCandy).NeedMoney;
                suitCharacterPanel.curBuyIndex2Suit = (int)suitCharacterPanel.GetSuitPay(needCandy).ThePayType;

                ExMethod.SetText(BuySuitNeedCandyToBuy, "棒棒糖不足，是否花费￥" + needMoney + " 购买");
                ExMethod.SetText(CandyTxt, tempCandy);
                ExMethod.SetText(BuySuitNeedCandyToBuy4B, "棒棒糖不足，是否花费￥" + needMoney + " 购买");
                ExMethod.SetText(CandyTxt4B, tempCandy);
                ExMethod.SetText(BuySuitNeedCandyToBuy4C, "棒棒糖不足，是否花费￥" + needMoney + " 购买");
                ExMethod.SetText(CandyTxt4C, tempCandy);

                // The gem icon is forced to a fixed 27x35 size in the shortfall layout.
                BuySuitCurrencyIcon.width = 27;
                BuySuitCurrencyIcon.height = 35;

                if (Singleton<GameRunningInfo>.Instance.ShouldPigGift(needMoney))
                {
                    // The pig ad appears only when ShouldPigGift accepts the price and the BHSon
                    // third suit is neither the one being bought nor already unlocked. The buttons
                    // then move down to make room for it.
                    if (!(_role == GameLogicNew.RoleLogicNew.HeroType.BHSon && _suit == CLOTH_INDEX_TYPE.THIRD) &&
                            !Singleton<SuitManager>.Instance.SuitIsUnlock(GameLogicNew.RoleLogicNew.HeroType.BHSon, CLOTH_INDEX_TYPE.THIRD))
                    {
                        PigADObj.SetActive(true);
                        BuyButton.transform.localPosition = new Vector3(97, -275, 0);
                        NoButtonObj.localPosition = new Vector3(-133, -375, 0);
                    }
                }
            }

            else
            {
                // Only gem prices get a top-up offer; any other currency only logs an error.
                Debug.LogError("!!! Buy Suit Use Gold !!!!!!");
            }
        }
        
        // The handler is rebound after the layout is chosen, whichever branch ran.
        rebindOnClick(currencyType);

        curStrategyView.InitView(Singleton<RoleGiftManager>.Instance.CurGemBuyGift, Singleton<RoleGiftManager>.Instance.EnableGemBuyFingerGuid, false);
    }

    private void rebindOnClick(CURRENCY_TYPE _currencyType)
    {
        // Clearing first keeps repeated shows from stacking several purchase handlers on one
        // click.
        BuyButton.onClick.Clear();
        BuyButton.onClick.Add(new EventDelegate(this, "Invoke_BuyNewSuitBtn"));
    }

    private void Invoke_GetExCoinEnough()
    {
        PopPackageLogic.m_pIns.Invoke_GemExCoin4Suit();
        gameObject.SetActive(false);
    }
    private void Invoke_GetExCoinNotEnough()
    {
        // Sets PopPackageLogic's exchange flag before running its confirm action, then hides this
        // popup.
        PopPackageLogic.m_pIns.NeedExchangeCoin = true;
        PopPackageLogic.m_pIns.Invoke_GetMoreCoinCandyYES();
        gameObject.SetActive(false);
    }
    public void Invoke_BuyNewSuitBtn()
    {
        suitCharacterPanel.Invoke_BuyNewSuitBtn();
        gameObject.SetActive(false);
    }

    public void Invoke_CloseBuyNewSuitPop()
    {
        // Closing clears the panel's in-app purchase flag. If the suit was shown as a step before
        // starting a game, closing continues straight into the game.
        suitCharacterPanel.BuySuitIAP = false;
        if(CharacterPanelLogic.m_pIns.ShowCurSuitBeforeStartGame)
        {
            CharacterPanelLogic.m_pIns.Invoke_StartGame();
        }
        gameObject.SetActive(false);
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    private SuitStrategyView _curStrategyView;
    /// <summary>
    /// Looked up once from this object and cached.
    /// </summary>
    protected SuitStrategyView curStrategyView
    {
        get
        {
            if (null == _curStrategyView)
            {
                _curStrategyView = GetComponent<SuitStrategyView>();
            }
            return _curStrategyView;
        }
    }
}
