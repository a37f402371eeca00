/*
 * Fills in and shows the unlock popup for a role. It sizes the role's title sprite, looks up the
 * unlock cost, and switches between the enough and not-enough layouts depending on whether the
 * player's currency covers the cost. When the player is short, it writes the shortfall text into
 * three pairs of labels and may show an extra ad object, moving the buttons down to make room. It
 * then sets up the RoleStrategyView on the same GameObject. Init must supply the
 * SuitCharacterPanel first, because the shortfall text and both buy actions go through it.
 */
using UnityEngine;
using System;


public class UnlockNewRoleTip : MonoBehaviour
{
    public UISprite NewRoleText;
    public UILabel ChipDescTxt;
    public UILabel CandyNotEnough2Role;
    public UILabel CandyNotEnough2RoleCandy;
    public UILabel CandyNotEnough2Role4B;
    public UILabel CandyNotEnough2RoleCandy4B;
    public UILabel CandyNotEnough2Role4C;
    public UILabel CandyNotEnough2RoleCandy4C;
    public UILabel RoleNeedBuyCandyTxt;

    public GameObject RoleCandyEnoughObj;
    public GameObject RoleCandyNotEnoughObj;
    public GameObject PigADObj;

    public Transform NoButtonObj;
    public Transform BuyButtonObj;

    private SuitCharacterPanel suitCharacterPanel;

    public void Init(SuitCharacterPanel _suitCharacterPanel)
    {
        this.suitCharacterPanel = _suitCharacterPanel;
    }

    public void ShowUnlockNewRolePop(int _role, string _roleName, Cloth _suitInfo)
    {
        // The buttons are reset to their default positions on every call, because the ad branch
        // below moves them.
        BuyButtonObj.transform.localPosition = new Vector3(97, -119, 0);
        NoButtonObj.localPosition = new Vector3(-133, -212, 0);

        this.NewRoleText.spriteName = IconTool.GetNewRoleIconName(_role, string.Empty);
        // Free aspect lets MakePixelPerfect use the sprite's native size. Switching to
        // height-based aspect afterwards scales the width along with the fixed height of 140.
        this.NewRoleText.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        this.NewRoleText.MakePixelPerfect();
        this.NewRoleText.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;        
        this.NewRoleText.height = 140;

        StudyItemType chip = RolePropertyManager.m_pIns.GetRoleConfig(_role).RoleChip;
        ExMethod.SetText(this.ChipDescTxt, _roleName);

        //首先获取获取芯片需要金钱
        CurrencyTypeValuePair[] needBuy = GameRunningData.m_pIns.ComputeUnlockNeed(_role);
        int needCount = 0;
        CURRENCY_TYPE currencyType = CURRENCY_TYPE.GEM;
        // Only the last pair in needBuy survives the loop, so the count and currency shown come
        // from the final entry. An empty array leaves 0 and GEM.
        for (int i = 0; i < needBuy.Length; i++)
        {
            needCount = needBuy[i].CurrencyValue;
            currencyType = needBuy[i].CurrencyType;
        }
        ExMethod.SetText(this.RoleNeedBuyCandyTxt, "x" + needCount);
        // Example: a cost of 50 with 30 held gives a shortfall of 20. The value is negative when
        // the player already holds more than the cost.
        int shortfall = needCount - GameRunningData.m_pIns.CurrencyInfoMap[currencyType].CurrencyValue;
        // Whether the player has enough is checked against the whole needBuy array, not against
        // shortfall.
        bool currencyEnough = ExMethod.IsCurrencyEnoughForDT(GameRunningData.m_pIns.CurrencyInfoMap, needBuy);
        if (!currencyEnough)
        {
            this.RoleCandyNotEnoughObj.SetActive(true);
            this.RoleCandyEnoughObj.SetActive(false);

            string notEnought = this.suitCharacterPanel.GetCurrencyNotEnoughtStr(currencyType, shortfall, true);
            // The shortfall string must contain a ';'. The part before it goes to each first label
            // and the part after it to each second label.
            string[] notEnoughts = notEnought.Split(';');
            ExMethod.SetText(this.CandyNotEnough2Role, notEnoughts[0]);
            ExMethod.SetText(this.CandyNotEnough2RoleCandy, notEnoughts[1]);
            ExMethod.SetText(this.CandyNotEnough2Role4B, notEnoughts[0]);
            ExMethod.SetText(this.CandyNotEnough2RoleCandy4B, notEnoughts[1]);
            ExMethod.SetText(this.CandyNotEnough2Role4C, notEnoughts[0]);
            ExMethod.SetText(this.CandyNotEnough2RoleCandy4C, notEnoughts[1]);
            this.PigADObj.SetActive(false);
            // PigADObj is hidden first, so it appears only when ShouldPigGift accepts this
            // shortfall. Showing it moves the buy button 156 units lower and the no button 163
            // units lower.
            if (GameRunningInfo.Instance.ShouldPigGift(shortfall))
            {
                this.PigADObj.SetActive(true);
                BuyButtonObj.localPosition = new Vector3(97, -275, 0);
                NoButtonObj.localPosition = new Vector3(-133, -375, 0);
            }
        }
        else
        {
            this.RoleCandyNotEnoughObj.SetActive(false);
            this.RoleCandyEnoughObj.SetActive(true);
        }

        // False is passed as the auto-open flag, which marks this as a manual open.
        this.gameObject.SetActive(true);
        this.curStrategyView.InitView(Singleton<RoleGiftManager>.Instance.CurGemBuyGift,
                                      Singleton<RoleGiftManager>.Instance.EnableGemBuyFingerGuid, 
                                      false);
    }
    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
    }
    public void Invoke_CloseBuyTwo()
    {
        this.gameObject.SetActive(false);
        // Closing can go on to start the game when the character panel has flagged that an unlock
        // was needed first.
        if (CharacterPanelLogic.m_pIns.ShowNeedUnlockBeforeStartGame)
        {
            CharacterPanelLogic.m_pIns.Invoke_StartGame();
        }
    }


    public void Invoke_BuyNewRoleNotEnough()
    {
        this.suitCharacterPanel.Invoke_BuyNewRoleNotEnough();
        this.gameObject.SetActive(false);
    }

    public void Invoke_BuyNewRoleEnough()
    {
        this.suitCharacterPanel.Invoke_BuyNewRoleEnough();
        this.gameObject.SetActive(false);
    }

    #region 策略相关
    /// <summary>
    /// Fetches the RoleStrategyView from this GameObject on first use and caches it. It stays null
    /// if none is attached.
    /// </summary>
    protected RoleStrategyView curStrategyView
    {
        get
        {
            if (null == this._curStrategyView)
            {
                this._curStrategyView = this.GetComponent<RoleStrategyView>();
            }

            return this._curStrategyView;
        }
    }

    private RoleStrategyView _curStrategyView;
    #endregion
}
