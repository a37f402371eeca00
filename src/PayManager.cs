#define DEBUG_MODE
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameCenterMgr;
using GameLogicNew.RoleLogicNew;


public enum PayType
{
    Item1 = 1, Item2, Item3, Item4, Item5,

    Item6 = 6, Item7, Item8, Item9, Item10, Item11,
    #region new purchase item config
    Item12 = 12,

    Item13, Item14, Item15,
    Item16, Item17, Item18,
    Item19,
    Item20,
    Item21,
    Item22,
    Item23,

    Item30 = 30,

    Item31 = 31,
    Item32 = 32,
    Item33=33,
    Item40 = 40,
    Item41 = 41,
    Item42 = 42,

    Item200 = 200,
    Item201 = 201,
    Item230 = 230,
    Item250 = 250,
    Item251 = 251,
    Item252 = 252,
    #endregion
}

public class PayManager : MonoBehaviour {
#if DEBUG_MODE  
    [SerializeField]
    bool debugMode = false;
#endif

    public static PayManager m_pIns = null;
    public bool purchaseSuccess = false;
    #region normal version
    private readonly PayType[] _restoreItems = new PayType[]{PayType.Item12,
                                                        PayType.Item21,
                                                        PayType.Item30,
                                                        PayType.Item31,
                                                        PayType.Item32,
                                                        PayType.Item33
                                                                };
    #endregion
    public readonly IDictionary<PayType, IDictionary<ChipType, int>> PurchaseConfigMap = new Dictionary<PayType, IDictionary<ChipType, int>>()
    {
        {PayType.Item1, new Dictionary<ChipType, int>(){ {ChipType.IPDash, 1},{ChipType.IPShield, 1}}},
        {
            PayType.Item2, new Dictionary<ChipType, int>()
            {
                {ChipType.Coin, 800},{ChipType.IPDash, 1},{ChipType.IPHealHP, 1},{ChipType.IPShield, 1},
            }
        },
        {
            PayType.Item3, new Dictionary<ChipType, int>()
            {
                {ChipType.Coin, 8000},{ChipType.Gem, 15},{ChipType.IBDash, 1},{ChipType.IBMoreHP, 1},{ChipType.IBPlane, 1},
            }
        },
        {
            PayType.Item4, new Dictionary<ChipType, int>()
            {
                 {ChipType.Coin, 45000},{ChipType.Gem, 80},{ChipType.IPDash, 3},{ChipType.IPHealHP, 3},{ChipType.IPShield, 3},
            }
        },
        {
            PayType.Item5, new Dictionary<ChipType, int>()
            {
                 {ChipType.Coin, 30000},{ChipType.Gem, 100},

            }
        },
        {
            PayType.Item12, new Dictionary<ChipType, int>()
            {
                { ChipType.IronFaceManCloth_SS, 1},{ChipType.Gem, 80},{ChipType.IBExCoin, 6},{ChipType.IBExScore, 6},{ChipType.IBExHP, 6},
            }
        },
        {
            PayType.Item200, new Dictionary<ChipType, int>()
            {
                 {ChipType.Coin, 3000},{ChipType.IBDash, 2},{ChipType.IBMoreHP, 2},{ChipType.IBPlane, 2},
            }
        },
        {
            PayType.Item201, new Dictionary<ChipType, int>()
            {
                 {ChipType.Coin, 30000},{ChipType.Gem, 100},
            }
        },
        {
            PayType.Item230, new Dictionary<ChipType, int>()
            {
                {ChipType.SonCloth_B, 1}, {ChipType.Gem, 10},  {ChipType.Coin, 3000},
                {ChipType.IBDash, 1},{ChipType.IBMoreHP, 1},{ChipType.IBPlane, 1},
            }
        },
        {
            PayType.Item250, new Dictionary<ChipType, int>()
            {
                 { ChipType.Gem, 20}, {ChipType.Coin, 18888},
                {ChipType.IBMoreHP, 2},{ChipType.IBPlane, 2}, { ChipType.IPDash, 2}, {ChipType.MeiXianChip, 20},
            }
        },
        {
            PayType.Item251, new Dictionary<ChipType, int>()
            {
                {ChipType.BHFatherCloth_S, 1},{ChipType.Gem, 56},{ChipType.Au, 6},
            }
        },
        {
            PayType.Item252, new Dictionary<ChipType, int>()
            {
                {ChipType.MotherCloth_S, 1}, {ChipType.Gem, 36}, {ChipType.Lantern, 66},
            }
        },
    };

    public readonly IDictionary<PayType, KeyValuePair<ChipType, int>> ShopItemMap = new Dictionary<PayType, KeyValuePair<ChipType, int>>()
    {
        {PayType.Item6, new KeyValuePair<ChipType, int>(ChipType.Coin, 5000)},
        {PayType.Item7, new KeyValuePair<ChipType, int>(ChipType.Coin, 18000)},
        {PayType.Item8, new KeyValuePair<ChipType, int>(ChipType.Coin, 45000)},
        {PayType.Item9, new KeyValuePair<ChipType, int>(ChipType.Gem, 20)},
        {PayType.Item10, new KeyValuePair<ChipType, int>(ChipType.Gem, 100)},
        {PayType.Item11, new KeyValuePair<ChipType, int>(ChipType.Gem, 150)},
        {PayType.Item22, new KeyValuePair<ChipType, int>(ChipType.Coin, 80000)},
        {PayType.Item23, new KeyValuePair<ChipType, int>(ChipType.Gem, 250)},
    };

    private void Awake()
    {
        m_pIns = this;
    }
   
    public void Invoke_BuyFreePackage()
    {
        SuccessBuyFreePackage();

        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    public void Invoke_BuySpecialOfferPackage(System.Action _callBack = null)
    {
        if (null == _callBack && UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
        {
            Invoke_BuySpecialOfferPackage(MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn);
        }
        else
        {
            callPluginPurchase(PayType.Item2, _callBack);
        }

    }

    public void Invoke_BuyOverValuePackage()
    {
        #region debug mode
#if DEBUG_MODE
        if (debugMode)
        {
            SuccessBuyOverValuePackage();

            SoundController.m_pIns.PlaySoundByName("GetProp");
            return;
        }
#endif
        #endregion

        SoundController.m_pIns.PlaySoundByName("Button");
        callPluginPurchase(PayType.Item3);
    }

    public void Invoke_BuySuperPackage()
    {
        #region debug mode
#if DEBUG_MODE
        if (debugMode)
        {
            SuccessBuySuperPackage();

            SoundController.m_pIns.PlaySoundByName("GetProp");
            return;
        }
#endif
        #endregion

        SoundController.m_pIns.PlaySoundByName("Button");
        callPluginPurchase(PayType.Item4);
    }

    public void Invoke_BuyMonthPackage()
    {
        #region debug mode
#if DEBUG_MODE
        if (debugMode)
        {
            SuccessBuyMonthPackage();

            SoundController.m_pIns.PlaySoundByName("GetProp");
            return;
        }
#endif
        #endregion

        SoundController.m_pIns.PlaySoundByName("Button");
        callPluginPurchase(PayType.Item5);
    }

    public void SuccessBuyFreePackage()
    {
        AcceptPurchaseItem(PayType.Item1);
        PopPackageLogic.m_pIns.Invoke_CloseFreePackage();
    }

    public void SuccessBuySpecialOfferPackage(System.Action _callBack = null)
    {
        AcceptPurchaseItem(PayType.Item2);
        PopPackageLogic.m_pIns.SpecialOfferPackageTipObj.GetSpecialOfferPackage(_callBack);
    }

    public void SuccessBuyOverValuePackage()
    {
        AcceptPurchaseItem(PayType.Item3);
        PopPackageLogic.m_pIns.GetOverValuePackage();
    }

    public void SuccessBuySuperPackage()
    {
        AcceptPurchaseItem(PayType.Item4);
        PopPackageLogic.m_pIns.GetSuperPackage();
    }

    public void SuccessBuyMonthPackage() { }

    public void Invoke_BuyCoin1()
    {
        purchaseCurrency(PayType.Item6);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCoin2()
    {
        purchaseCurrency(PayType.Item7);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCoin3()
    {
        purchaseCurrency(PayType.Item8);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCoin4()
    {
        purchaseCurrency(PayType.Item22);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCandy1()
    {
        purchaseCurrency(PayType.Item9);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCandy2()
    {
        purchaseCurrency(PayType.Item10);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCandy3()
    {
        purchaseCurrency(PayType.Item11);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCandy4(System.Action _callBack = null, System.Action _callBack4Pop = null)
    {
        purchaseCurrency(PayType.Item23, _callBack, _callBack4Pop);
        SoundController.m_pIns.PlaySoundByName("Button");

        PowerupsPanelLogic.m_pIns.SetFirstBuyGemDoubleTipShow(false);
    }

    void purchaseCurrency(PayType _payType, System.Action _callBack = null, System.Action _callBack4Pop = null)
    {
        #region debug mode
#if DEBUG_MODE
        if (debugMode)
        {
            if (null != _callBack)
            {
                _callBack();
            }

            callbackPurchaseCurrencySuccess(_payType);

            if (_payType == PayType.Item9
                || _payType == PayType.Item10
                || _payType == PayType.Item11
               || _payType == PayType.Item23)
            {
                Singleton<PowerupLogic>.Instance.IsFirstBuyGem = false;
  
            }
            if (PopPackageLogic.m_pIns.NeedExchangeCoin)
            {
                PopPackageLogic.m_pIns.Invoke_GemExCoin();
            }
            return;
        }
#endif
        #endregion

        callPluginPurchase(_payType, _callBack, _callBack4Pop);
    }

    private void callbackPurchaseCurrencySuccess(PayType _payType)
    {
        purchaseSuccess = true;

        AcceptPurchaseItem(_payType, false);

        var _tType = ShopItemMap[_payType].Key;
        CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
        if (_tType == ChipType.Coin)
        {
            var _tIndex = (_payType == PayType.Item22) ? 3 : _payType - PayType.Item6;

            PopPackageLogic.m_pIns.ShowSuccessBuy(CURRENCY_TYPE.GOLD, ShopItemMap[_payType].Value, _tIndex);
        }
        else if (_tType == ChipType.Gem)
        {
            var _tIndex = (_payType == PayType.Item23) ? 3 : _payType - PayType.Item9;

            PopPackageLogic.m_pIns.ShowSuccessBuy(CURRENCY_TYPE.GEM, ShopItemMap[_payType].Value, _tIndex);
        }
        else
        {
            Debug.LogError("_payType = " + _payType + "\t\ttType = " + _tType);
        }

        if (Singleton<GameRunningInfo>.Instance.ShouldPigGift(_payType))
        {
            FirstBuy6RMBGem();
        }

        SoundController.m_pIns.PlaySoundByName("GetProp");
    }


    public void ShowBuyRoleSuccess()
    {
        if (UnLockCharacterWin.m_pInstance.buyRoleIAP)
        {
            UnLockCharacterWin.m_pInstance.OnEnter(UnLockCharacterWin.m_pInstance.curBuyRoleIndex);
            UnLockCharacterWin.m_pInstance.buyRoleIAP = false;
        }
    }

    public void ShowBuySuitSuccess()
    {

    }


    private bool CheckRestoredItem(PayType _payType)
    {
        string _tStr = "Restored" + _payType.ToString();
        if (LocalInfoLogic.m_pIns.GetInt(_tStr) == 0)
        {
            LocalInfoLogic.m_pIns.SetInt(_tStr, 1);
            return true;
        }

        return false;
    }

    public bool IsAllItemsRestored()
    {
        for (int i = 0; i < _restoreItems.Length; i++)
        {
            string _tStr = "Restored" + _restoreItems[i].ToString();
            if (LocalInfoLogic.m_pIns.GetInt(_tStr) == 0)
            {
                return false;
            }
        }

        return true;
    }

    public void AddRestoreProductCallback()
    {
    }

    #region 调用平台SDK发起Purchase
    /// <summary>
    /// 这个是通过 每个平台不同的IAP接口 发起购于
    /// </summary>
    /// <param name="_payType"></param>
    /// <param name="_callBack"></param>
    /// <param name="_callBack4Pop"></param>
    public void callPluginPurchase(PayType _payType, System.Action _callBack = null, System.Action _callBack4Pop = null)
    {
        PGIAPManager.sharedInstance.BuyItemTrigger((int)_payType, (PayItem payItem) =>
        {
            switch ((PayType)payItem.index)
            {
                case PayType.Item1:
                    AcceptPurchaseItem(PayType.Item1);

                    PopPackageLogic.m_pIns.GetFreePackage();
                    break;
                case PayType.Item2:
                    {
                        AcceptPurchaseItem(PayType.Item2);

                        PopPackageLogic.m_pIns.SpecialOfferPackageTipObj.GetSpecialOfferPackage(_callBack);

                        break;
                    }
                case PayType.Item3:
                    {
                        AcceptPurchaseItem(PayType.Item3);

                        PopPackageLogic.m_pIns.GetOverValuePackage();

                        break;
                    }
                case PayType.Item4:
                    {
                        AcceptPurchaseItem(PayType.Item4);

                        PopPackageLogic.m_pIns.GetSuperPackage();

                        break;
                    }
                case PayType.Item5:
                    { break; }
                case PayType.Item6:
                    {
                        callbackPurchaseCurrencySuccess(PayType.Item6);

                        break;
                    }
                case PayType.Item7:
                    {
                        callbackPurchaseCurrencySuccess(PayType.Item7);

                        break;
                    }
                case PayType.Item8:
                    {
                        callbackPurchaseCurrencySuccess(PayType.Item8);

                        break;
                    }
                case PayType.Item9:

                    {
                        callbackPurchaseCurrencySuccess(PayType.Item9);
                        Singleton<PowerupLogic>.Instance.IsFirstBuyGem = false;


                        break;
                    }
                case PayType.Item10:
                    {
                        callbackPurchaseCurrencySuccess(PayType.Item10);
                        Singleton<PowerupLogic>.Instance.IsFirstBuyGem = false;


                        break;
                    }
                case PayType.Item11:
                    {
                        callbackPurchaseCurrencySuccess(PayType.Item11);
                        Singleton<PowerupLogic>.Instance.IsFirstBuyGem = false;


                        break;
                    }
                case PayType.Item12:
                    {
                        AcceptPurchaseItem(PayType.Item12);

                        CharacterPanelLogic.m_pIns.BuyIconFaceSuccess();

                        PopPackageLogic.m_pIns.callBack = _callBack4Pop;
                        if (null != _callBack) { _callBack(); }

                        break;
                    }
                case PayType.Item13:
                    {
                        MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();

                        if (LocalInfoLogic.m_pIns.GetInt("FirstBuyRelive", 0) == 0)
                        {
                            GameRunningData.m_pIns.UpdateGem(20);
                            LocalInfoLogic.m_pIns.SetInt("FirstBuyRelive", 1);
                        }

                        break;
                    }
                case PayType.Item14:
                    {
                        MainPanelLogic.m_pIns.Invoke_ResurrectYesSuper();

                        break;
                    }
                case PayType.Item15:
                    {
                        GameRunningData.m_pIns.UpgradeAllByOneClickSuccess();

                        break;
                    }
                case PayType.Item19:
                    {
                        AcceptPurchaseItem(PayType.Item19);

                        CharacterPanelLogic.m_pIns.BuyIconFaceSuccess();


                        break;
                    }
                case PayType.Item20:
                    break;
                case PayType.Item21:
                    {
                        //定制的包在没看视频前解锁全部角色，这时玩家购买 全解锁 的礼包
                        GameRunningData.m_pIns.UnlockAllHero();

                        PopPackageLogic.m_pIns.GetAllHeroPackage();

                        CharacterPanelLogic.m_pIns.RefreshBtnStateForAllHeroPackage();

                        PopPackageLogic.m_pIns.callBack = _callBack4Pop;
                        if (null != _callBack) { _callBack(); }

                        break;
                    }
                case PayType.Item22:
                    {
                        callbackPurchaseCurrencySuccess(PayType.Item22);

                        break;
                    }
                case PayType.Item23:
                    {
                        callbackPurchaseCurrencySuccess(PayType.Item23);
                        Singleton<PowerupLogic>.Instance.IsFirstBuyGem = false;

                        PopPackageLogic.m_pIns.callBack = _callBack4Pop;
                        if (null != _callBack) { _callBack(); }

                        break;
                    }
                case PayType.Item30:
                    AcceptPurchaseItem(PayType.Item30);
                    PopPackageLogic.m_pIns.BuyPreferencePackageSuccess();

                    LocalInfoLogic.m_pIns.SetInt("hasBuyPreferencePackage", 1);


                    break;
                case PayType.Item31:
                    {
                        buyVipSuccessHandle(_callBack);

                        break;
                    }
                case PayType.Item32:
                    {
                        buyVipSuccessHandle(_callBack);

                        break;
                    }
                case PayType.Item33:
                    {
                        buyVipSuccessHandle(_callBack);

                        break;
                    }
                case PayType.Item40:
                    BuySummerPackageSuccess(_callBack);
                    break;
                case PayType.Item41:
                    BuyMrRightPackageSuccess();
                    break;
                case PayType.Item42:
                    BuyGoddesPackageSuccess();
                    break;

                default:
                    break;
            }

            //记录所有渠道的购买信息 不管是哪个平台
            Singleton<CollectManager>.Instance.PayItemCollectInfo(_payType);

            if (PopPackageLogic.m_pIns.NeedExchangeCoin)
            {
                PopPackageLogic.m_pIns.Invoke_GemExCoin();
            }
        },
        (PayItem payItem) =>
        {
            Debug.LogError("pay faield");
            PopPackageLogic.m_pIns.ShowFailureBuy();
            UnLockCharacterWin.m_pInstance.buyRoleIAP = false;
            SuitCharacterPanel.m_pInstance.m_bIsBuying = false;
            SuitCharacterPanel.m_pInstance.BuySuitIAP = false;
            PopPackageLogic.m_pIns.NeedExchangeCoin = false;
            SuitCharacterPanel.m_pInstance.Buy2ExchangeRole = false;
            PopPackageLogic.m_pIns.ToBuyPayBox = false;
            PopPackageLogic.m_pIns.ToOpenLevelBox = false;
            NeedAutoUnlockBox = false;
        }
        );
    }
    #endregion

    private void buyVipSuccessHandle(System.Action _callBack = null)
    {
        Singleton<VipRunningData>.Instance.UpdateVipLevel();
        PopPackageLogic.m_pIns.ShowVipUpgradeSuccess();

        //Vip升级完 刷新限时折扣判断
        PKEntrancePanelLogic.m_pIns.VipUpgradeRefreshFreeTimes();

        if (UILogic.m_pIns.CurPanelName != PANEL_NAME.PKENTERANCEPANEL)
        {
            PKEntrancePanelLogic.m_pIns.gameObject.SetActive(false);
        }


        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
        {
            MainPanelLogic.m_pIns.ShowResurrectTipReal();
        }

        if (NeedAutoUnlockBox)
        {
            LevelChoicePanelLogic.m_pIns.AutoUnlockBox();
            NeedAutoUnlockBox = false;
        }

        if (null != _callBack) { _callBack(); }
    }

    public bool NeedAutoUnlockBox = false;

    public void AcceptPurchaseItem(PayType _payType, bool _state = true)
    {
        if (ShopItemMap.ContainsKey(_payType))
        {
            AcceptPurchaseItem(ShopItemMap[_payType]);
        }
        else if (PurchaseConfigMap.ContainsKey(_payType))
        {
            AcceptPurchaseItem(PurchaseConfigMap[_payType]);
            MainPanelLogic.m_pIns.surplusNumberInit();
        }
        else
        {
            Debug.LogError("_payType = " + _payType);
        }

        if (_state && Singleton<GameRunningInfo>.Instance.ShouldPigGift(_payType))
        {
            FirstBuy6RMBGem();
        }
    }

    public void AcceptPurchaseItem(KeyValuePair<ChipType, int> _pair)
    {
        if (_pair.Key == ChipType.Gem)
        {
            if (Singleton<PowerupLogic>.Instance.IsFirstBuyGem && purchaseSuccess)
            {
                GameRunningData.m_pIns.UpdateGem(_pair.Value * 2);
            }
            else
            {
                GameRunningData.m_pIns.UpdateGem(_pair.Value);
            }
        }
        else
        {
            GameRunningData.m_pIns.AcceptReward(_pair);
        }
    }

    /// <summary>
    /// 首次购买 6RMB获得的Gem，需要解锁一套竹海人的衣服 并购买该衣服
    /// </summary>
    public void FirstBuy6RMBGem()
    {
        if (Singleton<SuitManager>.Instance.SuitIsUnlock(HeroType.BHSon, CLOTH_INDEX_TYPE.THIRD))
        {
            //该衣服已解锁
            return;
        }
        Singleton<GameRunningInfo>.Instance.Is6RMBGemBought = true;

        Singleton<SuitManager>.Instance.UnlockOneSuit(HeroType.BHSon, CLOTH_INDEX_TYPE.THIRD, false);

        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {
            //直接打开 购买阶梯衣服界面
            if (CharacterPanelLogic.m_pIns.PreSeeRoleType == HeroType.BHSon)
            {
                SuitPreviewLogic.m_pIns.DressThisSuit(HeroType.BHSon, CLOTH_INDEX_TYPE.THIRD);
                SuitPreviewLogic.m_pIns.UpdateSuitButton();
                CharacterManager.m_pIns.UpdatePreviewSee();
                CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
            }
        }
    }

    public void AcceptPurchaseItem(IDictionary<ChipType, int> _map)
    {
        foreach (KeyValuePair<ChipType, int> _pair in _map)
        {
            AcceptPurchaseItem(_pair);
        }
    }

    public void Invoke_BuyIronMan(System.Action _callBack = null, System.Action _callBack4Pop = null)
    {
        #region debug mode
#if DEBUG_MODE
        if (debugMode)
        {
            SuccessBuyIronMan();

            SoundController.m_pIns.PlaySoundByName("GetProp");
            return;
        }
#endif
        #endregion

        callPluginPurchase(PayType.Item12, _callBack, _callBack4Pop);
    }

    public void SuccessBuyIronMan()
    {
        AcceptPurchaseItem(PayType.Item12);

        CharacterPanelLogic.m_pIns.BuyIconFaceSuccess();
    }

    public void Invoke_BuyDisIronMan()
    { }

    public void Invoke_BuyDisMonth()
    { }

    public void Invoke_BuyAllHeroPackage(System.Action _callBack = null, System.Action _callBack4Pop = null)
    {
        callPluginPurchase(PayType.Item21, _callBack, _callBack4Pop);
    }

    public void Invoke_BuyPreferencePackage()
    {
        callPluginPurchase(PayType.Item30);
    }

    public void Invoke_BuyRevive()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        try
        {
            if (Singleton<TutorialControl>.Instance.IsTutorialEnable || GameUIController.m_pIns.IsTutorialRevive)
            {
                MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();
                GameUIController.m_pIns.IsTutorialRevive = false;
            }
            else
            {
                if (MainPanelLogic.m_pIns.b_mIsVipRelive)
                {
                    MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();
                    MainPanelLogic.m_pIns.b_mIsVipRelive = false;
                }
                else
                {
                    #region debugMode
#if DEBUG_MODE
                    if (debugMode)
                    {
                        if (GamePlayerPrefsData.Instance.ReviveAnswerChance == 1)
                        {
                            PreWarAnswerPanelLogic.m_pInstance.ReviveOnEnter();
                            return;
                        }
                        else
                        {
                            if (LocalInfoLogic.m_pIns.GetInt("HaveBuySpecialOfferPackage", 0) == 0)
                            {
                                PopPackageLogic.m_pIns.SpecialOfferPackageTipObj.ShowSpecialOfferPackage(true, false);

                            }
                            else
                            {
                                callPluginPurchase(PayType.Item13);
                            }
                        }
                    }
                    else
#endif
                    {
                        if (GamePlayerPrefsData.Instance.ReviveAnswerChance == 1)
                        {
                            PreWarAnswerPanelLogic.m_pInstance.ReviveOnEnter();
                            return;
                        }
                        else
                        {
                            if (LocalInfoLogic.m_pIns.GetInt("HaveBuySpecialOfferPackage", 0) == 0)
                            {
                                PopPackageLogic.m_pIns.SpecialOfferPackageTipObj.ShowSpecialOfferPackage(true, false);

                            }
                            else
                            {
                                callPluginPurchase(PayType.Item13);
                            }
                        }
                    }
                    #endregion

                }
            }



        }
        catch (System.Exception err)
        {
            Debug.LogError("---------Revive Exception!!!==" + err ?.Message);
        }

    }

    public void Invoke_BuySuperRevive()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button");


        if (debugMode)
        {
            MainPanelLogic.m_pIns.Invoke_ResurrectYesSuper();
        }
        else
        {
            callPluginPurchase(PayType.Item14);
        }
    }

    public void Invoke_UpgradeAllByOneClick()
    {
        if (debugMode)
        {
            GameRunningData.m_pIns.UpgradeAllByOneClickSuccess();
        }
        else
        {
            callPluginPurchase(PayType.Item15);
        }
    }

    void PlayVideoFail()
    {
        Debug.LogError("PlayVideoFail!");
    }

    public void Invoke_BuyPandaPackage()
    {
        UnLockCharacterWin.m_pInstance.OnEnter(HeroType.Panada);
        UnLockCharacterWin.m_pInstance.Invoke_IAPBuy();

        PopPackageLogic.m_pIns.ClosePandaPackage();
    }


    #region gooddes
    public void BuyGoddesPackageSuccess()
    {
        AcceptPurchaseItem(PayType.Item42);

        PopPackageLogic.m_pIns.CloseGoddesPackage();

        //解锁守护女神
        GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.BHMother].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);

        Singleton<CollectManager>.Instance.RoleUnlockSuccess(SuitCharacterPanel.m_pInstance.RoleNameMap[HeroType.BHMother]);
        Singleton<CollectManager>.Instance.RoleBuySuccess(SuitCharacterPanel.m_pInstance.RoleNameMap[HeroType.BHMother]);

        PopPackageLogic.m_pIns.unlockSuccessTipObj.HandRoleSucesss(HeroType.BHMother, RolePropertyManager.m_pIns.GetRoleName(HeroType.BHMother), true);

        SoundController.m_pIns.PlaySoundByName("LevelUp");

        LocalInfoLogic.m_pIns.SetInt("GoddesPackageHasBuy", 1);

        GameRunningData.m_pIns.ActiveHero(HeroType.BHMother);

        if (HeroType.BHMother != CharacterPanelLogic.m_pIns.PreSeeRoleType)
        {
            CharacterPanelLogic.m_pIns.PreSeeRoleType = HeroType.BHMother;
            GameRunningData.m_pIns.ActiveHero(HeroType.BHMother);
            CharacterManager.m_pIns.ShowCurHeroModel(HeroType.BHMother);

            var _tSuit = Singleton<SuitManager>.Instance.PreviewSuit(HeroType.BHMother);
            SuitPreviewLogic.m_pIns.DressThisSuit(HeroType.BHMother, _tSuit);
        }

        CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
        CharacterPanelLogic.m_pIns.ShowUnlockPanel(HeroType.BHMother);

        SoundController.m_pIns.PlaySoundByName("ChangeRoles");

        SuitCharacterPanel.m_pInstance.SwitchRole(HeroType.BHMother);
        CharacterPanelLogic.m_pIns.SetNextLastBtn();
        CharacterPanelLogic.m_pIns.UpdateNewPackage();

        if (PANEL_NAME.POWERUPS_PANEL == UILogic.m_pIns.CurPanelName)
        {
            PowerupsPanelLogic.m_pIns.UpdatePackageShow();
        }
    }

    public void Invoke_BuyGoddesPackage(System.Action _callBack = null, System.Action _callBack4Pop = null)
    {
        #region debug mode
#if DEBUG_MODE
        if (debugMode)
        {
            BuyGoddesPackageSuccess();

            SoundController.m_pIns.PlaySoundByName("GetProp");
            return;
        }
#endif
        #endregion

        callPluginPurchase(PayType.Item42, _callBack, _callBack4Pop);
    }
    #endregion

    #region  mrright
    public void BuyMrRightPackageSuccess()
    {
        AcceptPurchaseItem(PayType.Item41);

        PopPackageLogic.m_pIns.CloseMrRightPackage();

        GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.BHFather].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);

        Singleton<CollectManager>.Instance.RoleUnlockSuccess(SuitCharacterPanel.m_pInstance.RoleNameMap[HeroType.BHFather]);
        Singleton<CollectManager>.Instance.RoleBuySuccess(SuitCharacterPanel.m_pInstance.RoleNameMap[HeroType.BHFather]);

        PopPackageLogic.m_pIns.unlockSuccessTipObj.HandRoleSucesss(HeroType.BHFather, RolePropertyManager.m_pIns.GetRoleName(HeroType.BHFather), true);

        SoundController.m_pIns.PlaySoundByName("LevelUp");

        LocalInfoLogic.m_pIns.SetInt("GoddesPackageHasBuy", 1);

        GameRunningData.m_pIns.ActiveHero(HeroType.BHFather);

        if (HeroType.BHFather != CharacterPanelLogic.m_pIns.PreSeeRoleType)
        {
            CharacterPanelLogic.m_pIns.PreSeeRoleType = HeroType.BHFather;
            GameRunningData.m_pIns.ActiveHero(HeroType.BHFather);
            CharacterManager.m_pIns.ShowCurHeroModel(HeroType.BHFather);

            var _tSuit = Singleton<SuitManager>.Instance.PreviewSuit(HeroType.BHFather);
            SuitPreviewLogic.m_pIns.DressThisSuit(HeroType.BHFather, _tSuit);
        }

        CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
        CharacterPanelLogic.m_pIns.ShowUnlockPanel(HeroType.BHFather);

        SoundController.m_pIns.PlaySoundByName("ChangeRoles");

        SuitCharacterPanel.m_pInstance.SwitchRole(HeroType.BHFather);
        CharacterPanelLogic.m_pIns.SetNextLastBtn();
        CharacterPanelLogic.m_pIns.UpdateNewPackage();

        if (PANEL_NAME.POWERUPS_PANEL == UILogic.m_pIns.CurPanelName)
        {
            PowerupsPanelLogic.m_pIns.UpdatePackageShow();
        }
    }

    public void Invoke_BuyMrRightPackage(System.Action _callBack = null, System.Action _callBack4Pop = null)
    {
        #region debug mode
#if DEBUG_MODE
        if (debugMode)
        {
            BuyMrRightPackageSuccess();

            SoundController.m_pIns.PlaySoundByName("GetProp");
            return;
        }
#endif
        #endregion

        callPluginPurchase(PayType.Item41, _callBack, _callBack4Pop);
    }

    #endregion




    #region 夏日限时礼包

    public void Invoke_BuySummerPackage(System.Action _callBack = null, System.Action _callBack4Pop = null)
    {
#if DEBUG_MODE  
        if (debugMode)
        {
            BuySummerPackageSuccess(_callBack);
            return;
        }
#endif

        callPluginPurchase(PayType.Item40, _callBack, _callBack4Pop);
    }

    public void BuySummerPackageSuccess(System.Action _callBack = null)
    {
        AcceptPurchaseItem(PayType.Item40);
        LocalInfoLogic.m_pIns.SetInt("SummerPackageHasBuy", 1);
        SummerTimeLimit.m_pIns.SummerPackageHasBuy = true;
        SoundController.m_pIns.PlaySoundByName("GetProp");
        CharacterPanelLogic.m_pIns.UpdateSummerPackageShow(false);
        if (null != _callBack)
            _callBack();

    }

    #endregion
}
