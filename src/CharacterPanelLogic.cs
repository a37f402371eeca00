/*
 * Runs a character-selection panel that tracks one preview role, steps it along a fixed eight-role
 * chain, and on each step activates that hero, redraws the model and suit preview, and rebuilds
 * the unlock and upgrade buttons, chip count and unlock cost. Init is the entry point. On one pass
 * it may pick a weighted random role and suit to show, and it chooses between the summer package
 * and the per-role gift packages, which share the couldShowOtherPack flag. Most button handlers
 * return at once during the tutorial; otherwise they bring in another panel and push this one. A
 * per-role "full level" preview flag is stored under "ThisRoleClickFullLevel" plus the role type,
 * and several methods read or toggle it.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using GameLogicNew;
using UnityEngine;

public class CharacterPanelLogic : BaseWin {
    /// <summary>
    /// Backing field for m_pIns. Only Awake assigns it.
    /// </summary>
    private static CharacterPanelLogic _pIns = null;
    /// <summary>
    /// The getter asks UILogic to register the character panel when nothing is stored yet, then
    /// returns the field. The field is set only in Awake, so the getter returns whatever Awake has
    /// stored by that time.
    /// </summary>
    public static CharacterPanelLogic m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.CHARACTER_PANEL);
            }
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }

    [SerializeField]
    private GameObject goldObj;
    [SerializeField]
    private GameObject candyObj;
    #region 将原本放在其他页面（已被关闭或者可能不会用）的代码抽取出来带入了这个界面，对应 道具商店 排行榜
    /// <summary>
    /// Cached value of the local key "IconFaceHasBuy", where 0 means not bought. Start loads it,
    /// and ShowUnlockPanel reads it again before it uses it.
    /// </summary>
    private int IconFaceBuy;

    public UISprite BG;
    [SerializeField]
    private UIButton suitBtn;
    private GameObject effect;

    #endregion
    public UISprite SpecialPakagePrice_Sprite;
    #region 原本来自货币物品页面
    public UILabel TotalCoinsTxt;
    public UILabel TotalGemsTxt;
    #endregion

    /// <summary>
    /// Draw weights for randomOne, keyed by role type. randomOne loops i from 1 to 8 and indexes
    /// this map directly, so every key from 1 to 8 must exist. If every role were eligible, the
    /// weights would sum to 10+15+15+10+10+10+80+10 = 160.
    /// </summary>
    private static readonly IDictionary<int, int> roleProMap = new Dictionary<int, int>()
    {
        { 1, 10 },
        { 2, 15 },
        { 3, 15 },
        { 4, 10 },
        { 5, 10 },
        { 6, 10 },
        { 7, 80 },
        { 8, 10 }
    };

    /// <summary>
    /// Init calls fixedPosition only while this is true and then clears it, so the random preview
    /// role and suit are applied once until something sets the flag again.
    /// </summary>
    public bool NeedAutoFixedRole = true;

    /// <summary>
    /// When true, Init keeps the current PreSeeRoleType instead of resetting it from
    /// GameRunningData.CurHeroType and skips the random preview.
    /// </summary>
    public bool Jump2SomeRole = false;

    public GameObject ExChangeBtn5;

    /// <summary>
    /// The browsing chain from BHSon to IronFaceMan. "Next" looks up the current role as a key and
    /// "previous" looks it up as a value, so every value must be unique. BHSon has no predecessor
    /// and IronFaceMan has no successor, and the browse methods guard both ends.
    /// </summary>
    private static readonly Dictionary<int, int> preNextRoleMap = new Dictionary<int, int>()
    {
        { GameLogicNew.RoleLogicNew.HeroType.BHSon      , GameLogicNew.RoleLogicNew.HeroType.Panada       },
        { GameLogicNew.RoleLogicNew.HeroType.Panada     , GameLogicNew.RoleLogicNew.HeroType.BHFather     },
        { GameLogicNew.RoleLogicNew.HeroType.BHFather   , GameLogicNew.RoleLogicNew.HeroType.BHMother     },
        { GameLogicNew.RoleLogicNew.HeroType.BHMother   , GameLogicNew.RoleLogicNew.HeroType.Sugar        },
        { GameLogicNew.RoleLogicNew.HeroType.Sugar      , GameLogicNew.RoleLogicNew.HeroType.XiaoMing     },
        { GameLogicNew.RoleLogicNew.HeroType.XiaoMing   , GameLogicNew.RoleLogicNew.HeroType.MeiXian      },
        { GameLogicNew.RoleLogicNew.HeroType.MeiXian    , GameLogicNew.RoleLogicNew.HeroType.IronFaceMan  }
    };
    /// <summary>
    /// The role currently shown in the panel. It is read only through PreSeeRoleType.
    /// </summary>
    private int preSeeRoleType = GameLogicNew.RoleLogicNew.HeroType.BHSon;

    public GameObject LastRoleBtn;
    public GameObject NextRoleBtn;
    public GameObject unlockPanel;
    public GameObject unlock_IconFace;
    public UISprite curRoleIcon;
    public UILabel text_CurRoleChipNum;
    public UILabel text_CurRoleNeedChipNum;
    public UILabel text_PanelNeedRoleNum;

    public GameObject button_Upgrade;
    public UILabel button_UpgradeTxt;
    public GameObject button_Unlock;
    public GameObject button_MaxSee;
    public UISprite FullTxt;
    UIButton _fullBtn;
    public GameObject button_OneClickMax;
    public GameObject UnlockPanel_gemIcon;
    public GameObject UnlockPanel_goldIcon;
    public UILabel text_PanelUnlockCost;
    /// <summary>
    /// ShowUnlockPanel overwrites these two fields with the last entry of the unlock cost array.
    /// </summary>
    public CURRENCY_TYPE Panel_cType;
    public int Panel_NeedNum;

    /// <summary>
    /// Hint text for where to earn each chip type. ShowUnlockPanel indexes this map with a role's
    /// chip type, so a chip type that is missing here makes the Dictionary indexer throw
    /// KeyNotFoundException.
    /// </summary>
    public IDictionary<StudyItemType, string> RoleUnlockWhereMap = new Dictionary<StudyItemType, string>()
    {
        { StudyItemType.SugarChip   , "答题获得角色碎片" },
        { StudyItemType.MeiXianChip , "答题获得角色碎片" },
        { StudyItemType.FatherChip  , "每日登陆获得角色碎片" },
        { StudyItemType.MotherChip  , "乐跑中获得角色碎片" },
        { StudyItemType.XiaoMingChip, "乐跑中获得角色碎片" },
        { StudyItemType.PanadaChip  , "PK模式中获得角色碎片" }
    };

    /// <summary>
    /// Set only in ShowUnlockPanel, for roles that have chips.
    /// </summary>
    private int CurRoleChipNum;
    private int NeedChipNum;

    /// <summary>
    /// These two flags make Invoke_StartGame a two-press flow. The first press sets one flag and
    /// shows a prompt. The next press clears both flags and starts the game.
    /// </summary>
    public bool ShowCurSuitBeforeStartGame = false;
    public bool ShowNeedUnlockBeforeStartGame = false;

    public UILabel couldUpdateNum;

    public GameObject GiveClothAnimObj;

    [SerializeField]
    private GameObject[] vipTipArr;

    public UILabel CanExchangeTypeNumText;//换装中心可兑换物品数量提示

    /// <summary>
    /// Number of lantern-shop entries that can be redeemed now, recounted from zero on each
    /// RefeshExChangeNum.
    /// </summary>
    private int m_nCanExchangeTypeNum = 0;

    [SerializeField]
    private UILabel couldUpgradeNumTxt;//可升级数量

    private IFunnyRank _curFunnuyRankLogic;

    [SerializeField]
    private GameObject summerPackageObj;
    [SerializeField]
    private GameObject goddesPackageObj;
    [SerializeField]
    private GameObject mrRightPackageObj;
    [SerializeField]
    private GameObject ironFackPackageObj;

    /// <summary>
    /// Set once the summer package has been shown outside the tutorial. Init and UpdateNewPackage
    /// read it to stop the package from opening again.
    /// </summary>
    public bool HaveShowSummerPack = false;
    /// <summary>
    /// 这个布尔值一旦变成true，就不会再变回false，直到玩家打开界面
    /// </summary>
    private bool couldShowOtherPack = false;

    private RoleInfoTip _roleInfoTipObj;//角色图鉴提示框

    [SerializeField]
    private UISprite newEntityIcon;

    [SerializeField]
    private GameObject shopEffect;

    #region 初始化

    /// <summary>
    /// Registers this component as the singleton before anything else in Awake, because the m_pIns
    /// getter returns only what is stored here.
    /// </summary>
    private void Awake() {
        m_pIns = this;
        int[] turnArrs = new int[] { 0, 2, 4 };
        System.Random random = new System.Random();
        int k = turnArrs[random.Next(turnArrs.Length)];
        // Hands the CharacterBase on this same GameObject to CharacterManager. The model calls
        // made later in this class depend on that setup.
        CharacterManager.m_pIns.Init(GetComponent<CharacterBase>());

        // EventDelegate.Set replaces any existing onClick handlers, so the suit button does only
        // one thing: it forwards to SuitCharacterPanel's buy-suit flow.
        EventDelegate.Set(suitBtn.onClick, delegate() {
            SuitCharacterPanel.m_pInstance.Invoke_CharacterPanelBuySuitBtn();
        });

        UIBackgroundFit.AdaptiveBG(BG);

        UIBackgroundFit.AdaptiveCoinGem(goldObj);
        UIBackgroundFit.AdaptiveCoinGem(candyObj);

        // Keeps couldUpgradeNumTxt in step with PowerupLogic's upgradeable count. OnEnable also
        // calls the same handler directly so the label is right when the panel shows.
        Singleton<PowerupLogic>.Instance.OnCouldUpgradeNumChangeEvent += onCouldUpgradeNumChangeHandler;
    }

    public void ShowEffect()
    {

    }

    public void HideEffect()
    {

    }

    private void Start() {
        // Loads the bought flag once at startup. ShowUnlockPanel refreshes it before it is used.
        IconFaceBuy = LocalInfoLogic.m_pIns.GetInt("IconFaceHasBuy", 0);

        InitSpecialPakageBtn();
    }

    private void InitSpecialPakageBtn() {
        SpecialPakagePrice_Sprite.spriteName = "Text_0.01";

    }

    /// <summary>
    /// 绑定货币物品统计信息的显示
    /// </summary>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap) {
        // The map must contain both GOLD and GEM. The labels are filled with the current values,
        // and then handlers are added so later changes update them. Each call adds another pair of
        // handlers.
        ExMethod.SetText(TotalCoinsTxt, _currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        ExMethod.SetText(TotalGemsTxt, _currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);

        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (_currencyValue) => {
            ExMethod.SetText(TotalCoinsTxt, _currencyValue);
        };

        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (_currencyValue) => {
            ExMethod.SetText(TotalGemsTxt, _currencyValue);
        };
    }
    #endregion
    /// <summary>
    /// 按照每个角色的配置权重 随机到一个角色（第三、第四套装都已解锁的角色跳过）
    /// </summary>
    private int randomOne() {
        // With probability 0.7 the method draws a weighted role among the eligible ones; otherwise
        // it returns -1, which fixedPosition reads as "change nothing". Example: if only roles 1
        // (weight 10) and 2 (weight 15) are eligible, totalWeight is 25. A roll of 12 fails
        // against the running sum of 10, then passes against 25, so role 2 is returned.
        if (UnityEngine.Random.Range(0f, 1f) <= 0.7f) {
            int totalWeight = 0;
            List<int> list = new List<int>();
            for (int i = 1; i <= 8; ++i) {
                // IronFaceMan counts as eligible whenever its FIFTH suit is still locked, whatever
                // the state of its THIRD and FOURTH suits. The continue stops the general check
                // below from running for it.
                if (i == GameLogicNew.RoleLogicNew.HeroType.IronFaceMan && !Singleton<SuitManager>.Instance.SuitIsUnlock(i, CLOTH_INDEX_TYPE.FIFTH)) {
                    totalWeight += roleProMap[i];
                    list.Add(i);
                    continue;
                }
                // Any other role, and IronFaceMan once its FIFTH suit is unlocked, drops out when
                // both its THIRD and FOURTH suits are already unlocked.
                if (Singleton<SuitManager>.Instance.SuitIsUnlock(i, CLOTH_INDEX_TYPE.FOURTH) && Singleton<SuitManager>.Instance.SuitIsUnlock(i, CLOTH_INDEX_TYPE.THIRD)) {
                    continue;
                }

                totalWeight += roleProMap[i];
                list.Add(i);
            }
            // With int arguments Range excludes the upper bound, so the roll runs from 0 to totalWeight-1,
            // matching the cumulative sums below. If nothing is eligible, totalWeight is 0, the roll is 0,
            // the loop finds nothing and -1 comes back.
            int random = UnityEngine.Random.Range(0, totalWeight);
            int weightSum = 0;
            for (int i = 0; i < list.Count; ++i) {
                weightSum += roleProMap[list[i]];
                if (random < weightSum) {
                    return list[i];
                }
            }
            return -1;
        }
        // This is the 30% branch where no roll happens.
        return -1;
    }
    /// <summary>
    /// 随机选中一个角色作为预览角色，并为其穿上尚未全部解锁的套装
    /// </summary>
    private void fixedPosition() {
        // The random preview is never applied during the tutorial, so the tutorial keeps its
        // expected role.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }

        int roleType = randomOne();

        // A value of -1 from randomOne means no role was drawn, so the preview stays unchanged.
        if (roleType > 0) {
            PreSeeRoleType = roleType;

            CLOTH_INDEX_TYPE index;
            //这里的判断逻辑只是为了区分面具力量的套装顺序用的
            if (roleType == GameLogicNew.RoleLogicNew.HeroType.IronFaceMan) {
                //当玩家没有获得面具力量的装备3（5号穿搭）
                if (!Singleton<SuitManager>.Instance.SuitIsUnlock(PreSeeRoleType, CLOTH_INDEX_TYPE.FIFTH)) {
                    // For IronFaceMan the first locked suit wins, checked in the order FIFTH,
                    // FOURTH, THIRD. If all three are unlocked it falls back to FIFTH.
                    index = CLOTH_INDEX_TYPE.FIFTH;
                }
                //当玩家没有获得面具力量的装备2（4号穿搭）
                else if (!Singleton<SuitManager>.Instance.SuitIsUnlock(PreSeeRoleType, CLOTH_INDEX_TYPE.FOURTH)) {
                    index = CLOTH_INDEX_TYPE.FOURTH;
                }
                else if (!Singleton<SuitManager>.Instance.SuitIsUnlock(PreSeeRoleType, CLOTH_INDEX_TYPE.THIRD)) {
                    index = CLOTH_INDEX_TYPE.THIRD;
                }
                else {
                    index = CLOTH_INDEX_TYPE.FIFTH;
                }


                // Returns here so the THIRD/FOURTH choice below never runs for IronFaceMan.
                Singleton<SuitManager>.Instance.DressOneSuit(PreSeeRoleType, index);
                return;
            }

            // randomOne never returns a role with both THIRD and FOURTH unlocked. So if FOURTH is
            // unlocked, THIRD is the locked one to show, and the other way round.
            if (Singleton<SuitManager>.Instance.SuitIsUnlock(PreSeeRoleType, CLOTH_INDEX_TYPE.FOURTH)) {
                index = CLOTH_INDEX_TYPE.THIRD;
            }
            else if (Singleton<SuitManager>.Instance.SuitIsUnlock(PreSeeRoleType, CLOTH_INDEX_TYPE.THIRD)) {
                index = CLOTH_INDEX_TYPE.FOURTH;
            }
            else {
                // When neither suit is unlocked, FOURTH is shown about 70% of the time and THIRD
                // about 30%.
                index = UnityEngine.Random.Range(0f, 1f) < 0.7f ? CLOTH_INDEX_TYPE.FOURTH : CLOTH_INDEX_TYPE.THIRD;
            }
            Singleton<SuitManager>.Instance.DressOneSuit(PreSeeRoleType, index);
        }
    }
    /// <summary>
    /// 进入角色面板的主要方法
    /// </summary>
    /// <param name="_jump2LastUnlock">是否在进入时让“预览角色”为上次购买的角色</param>
    public void Init(bool _jump2LastUnlock = true) {
        //初始化预览角色类型
        if (_jump2LastUnlock && UnLockCharacterWin.m_pInstance.gameBuyRole) {
            // When asked, and when UnLockCharacterWin records a role bought in game, that role
            // becomes the current hero, so the line below previews it.
            GameRunningData.m_pIns.CurHeroType = UnLockCharacterWin.m_pInstance.gameBuyRoleIndex;
        }
        // In PK mode, or when Jump2SomeRole is set, the existing PreSeeRoleType is kept and the
        // random preview is skipped.
        if (!Singleton<GameModeControl>.Instance.IsInPKMode() && !Jump2SomeRole) {
            PreSeeRoleType = GameRunningData.m_pIns.CurHeroType;
            if (NeedAutoFixedRole) {
                fixedPosition();
                NeedAutoFixedRole = false;
            }
        }
        // The preview role is made the active hero before the model is drawn. Every later refresh
        // reads PreSeeRoleType.
        GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);

        showCurHeroModel();

        SetNextLastBtn();

        // Clears QuestionLogic's box animation flag each time the panel is entered.
        Singleton<QuestionLogic>.Instance.BoxAnimPlaying = false;

        ShowCouldUpdateNumber();

        RefeshExChangeNum();

        // ShowUnlockPanel also runs setNewPackageShow. The summer package step below runs after it
        // and can hide the role packages again.
        ShowUnlockPanel(PreSeeRoleType);

        // The summer package shows while it is neither bought nor already shown. During the
        // tutorial HaveShowSummerPack stays false, so the next Init shows the package again.
        // Otherwise it is marked as shown. When it does not show, UpdateSummerPackageShow(false)
        // allows the role gift packages.
        if (!HaveShowSummerPack && LocalInfoLogic.m_pIns.GetInt("SummerPackageHasBuy", 0) == 0) {
            if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
                UpdateSummerPackageShow(true);
            } else {
                HaveShowSummerPack = true;
                UpdateSummerPackageShow(true);
            }
        } else {
            UpdateSummerPackageShow(false);
        }
    }


    /// <summary>
    /// Does nothing while the summer package is still pending (not shown and not bought). Otherwise
    /// it hides the package and lets the role gift packages show.
    /// </summary>
    public void UpdateNewPackage() {
        if (!HaveShowSummerPack && LocalInfoLogic.m_pIns.GetInt("SummerPackageHasBuy", 0) == 0) {
            return;
        }
        UpdateSummerPackageShow(false);
    }

    /// <summary>
    /// Hides the arrow at each end of the chain: no "next" at IronFaceMan and no "previous" at
    /// BHSon.
    /// </summary>
    public void SetNextLastBtn() {
        if (PreSeeRoleType == GameLogicNew.RoleLogicNew.HeroType.IronFaceMan) {
            NextRoleBtn.SetActive(false);
            LastRoleBtn.SetActive(true);
        } else if (PreSeeRoleType == GameLogicNew.RoleLogicNew.HeroType.BHSon) {
            LastRoleBtn.SetActive(false);
            NextRoleBtn.SetActive(true);
        } else {
            NextRoleBtn.SetActive(true);
            LastRoleBtn.SetActive(true);
        }
    }
    /// <summary>
    /// 刷新fullSeeTxt按钮文字的显示
    /// </summary>
    private void updateFullSeeBtn() {
        // Chooses the button sprite from the persisted per-role full-level flag. A flag of 1 shows
        // the cancel sprite; any other value shows the full-level sprite.
        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1) {
            FullTxt.spriteName = "Text_Quxiao";
            fullBtn.normalSprite = "Text_Quxiao";
        } else {
            FullTxt.spriteName = "Text_Full level";
            fullBtn.normalSprite = "Text_Full level";
        }
    }
    #region 角色模型&全5级领悟
    /// <summary>
    /// The order is the exchange button, then the hero model, then the role's previewed suit. All
    /// three read PreSeeRoleType.
    /// </summary>
    private void showCurHeroModel() {
        OnHeroTypeChange();
        CharacterManager.m_pIns.ShowCurHeroModel(PreSeeRoleType);
        SuitPreviewLogic.m_pIns.DressThisSuit(PreSeeRoleType, Singleton<SuitManager>.Instance.PreviewSuit(PreSeeRoleType));
    }
    /// <summary>
    /// 预览角色改变时调用的只针对角色种类改变新增的逻辑，现在面具力量是第八个角色了，所以在角色id是8时要触发额外的更新逻辑
    /// </summary>
    public void OnHeroTypeChange() {
        // ExChangeBtn5 is visible only while IronFaceMan is previewed.
        ExChangeBtn5.SetActive(PreSeeRoleType == GameLogicNew.RoleLogicNew.HeroType.IronFaceMan);
    }
    #endregion
    #region 升级相关跳转方法
    public void Invoke_Powerups() {
        // During the LV_2 tutorial the button works only at dialog step 5. At any other step the
        // click is ignored.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2) {
            if (LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex != 5) {
                return;
            }
        }

        DialogManager.m_pIns.ResetForceClick();

        // Brings the powerups panel in and pushes this panel, then opens it on the Prop tab and
        // moves the upgrade tutorial forward.
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        HideEffect();
        SoundController.m_pIns.PlaySoundByName("Button");
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Prop);
        Singleton<UpgradeTutorial>.Instance.CharacterPowerUpTutorial();
    }

    public void Invoke_Upgrade() {
        // During the LV_2 tutorial this button works only at dialog step 4.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2) {
            if (LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex != 4) {
                return;
            }
        }

        DialogManager.m_pIns.ResetForceClick();

        UILogic.m_pIns.BringIn(PANEL_NAME.UPGRADE_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        UpgradePanelLogic.m_pIns.InitShow();
        HideEffect();
        SoundController.m_pIns.PlaySoundByName("Button");
        Singleton<UpgradeTutorial>.Instance.UpgradeRoleTutorial();
    }
    #endregion
    #region 预览角色&升级面板的显示方法
    /// <summary>
    /// A plain wrapper. Setting it refreshes nothing, so callers follow it with ActiveHero,
    /// showCurHeroModel and ShowUnlockPanel as needed.
    /// </summary>
    public int PreSeeRoleType
    {
        get
        {
            return preSeeRoleType;
        }
        set
        {
            preSeeRoleType = value;
        }
    }

    /// <summary>
    /// Fetched lazily from FullTxt's GameObject on first use and cached.
    /// </summary>
    private UIButton fullBtn
    {
        get {
            if (null == _fullBtn) {
                _fullBtn = FullTxt.GetComponent<UIButton>();
            }
            return _fullBtn;
        }
    }

    /// <summary>
    /// Hides the unlock UI. It then shows either the upgrade button or the one-click-max button,
    /// depending on the role's full-level flag.
    /// </summary>
    public void RefreshUpdateAndUnlockState() {
        button_Unlock.SetActive(false);
        unlockPanel.SetActive(false);

        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1) {
            button_Upgrade.SetActive(false);
            button_OneClickMax.SetActive(true);
        } else {
            button_Upgrade.SetActive(true);
            button_OneClickMax.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新 升级 或者 最高等级的按钮状态
    /// </summary>
    public void RefreshBtnStateForAllHeroPackage() {

        // Panada, IronFaceMan and roles at maximum level keep their current buttons. Any other
        // role is switched to the "upgrade" state.
        if (PreSeeRoleType == GameLogicNew.RoleLogicNew.HeroType.Panada || PreSeeRoleType == GameLogicNew.RoleLogicNew.HeroType.IronFaceMan) {
            return;
        }

        if (GameRunningData.m_pIns.RoleLevelMax(PreSeeRoleType)) {
            return;
        }

        button_Unlock.SetActive(false);
        unlockPanel.SetActive(false);
        button_Upgrade.SetActive(true);

        ExMethod.SetText(button_UpgradeTxt, "升级角色");
    }
    /// <summary>
    /// 预览下一个角色 更新预览按钮
    /// </summary>
    public void Invoke_NextPresentShowRole() {
        // No browsing during the tutorial.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        if (PreSeeRoleType != GameLogicNew.RoleLogicNew.HeroType.IronFaceMan) {
            // Moves one step forward in the chain, with BHSon passed as the fallback. At
            // IronFaceMan the role stays the same, but the counts, panel and sounds below still
            // refresh.
            PreSeeRoleType = ExMethod.GetValueByKey(preNextRoleMap, PreSeeRoleType, GameLogicNew.RoleLogicNew.HeroType.BHSon);

            GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);

            showCurHeroModel();
        }

        if (PreSeeRoleType == GameLogicNew.RoleLogicNew.HeroType.IronFaceMan) {
            NextRoleBtn.SetActive(false);
        }

        ShowCouldUpdateNumber();

        ShowUnlockPanel(PreSeeRoleType);

        LastRoleBtn.SetActive(true);

        SoundController.m_pIns.PlaySoundByName("ChangeRoles");
        // Tells SuitCharacterPanel about the new role after this panel has updated.
        SuitCharacterPanel.m_pInstance.SwitchRole(PreSeeRoleType);
    }
    /// <summary>
    /// 页面每次显示时会调用这个方法，协调不同角色在成长状态下的显示
    /// </summary>
    public void ShowUnlockPanel(int _roleType) {
        // The gift packages are refreshed first, because their choice depends on the preview role.
        setNewPackageShow();

        button_MaxSee.SetActive(true);

        button_OneClickMax.SetActive(false);
        //角色已经获得过时，显示升级按钮
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[_roleType].RoleRunningInfoObj.HeroState != HERO_STATE.NONE) {
            unlockPanel.SetActive(false);
            button_Upgrade.SetActive(true);
            ExMethod.SetText(button_UpgradeTxt, "升级角色");
            button_Unlock.SetActive(false);

            if (GameRunningData.m_pIns.RoleLevelMax(PreSeeRoleType)) {
                ExMethod.SetText(button_UpgradeTxt, "角色信息");
                button_MaxSee.SetActive(false);
            }
            else if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1) {
                button_Upgrade.SetActive(false);
                button_OneClickMax.SetActive(true);
            }
        } else {
            unlockPanel.SetActive(true);
            button_Unlock.SetActive(true);
            button_Upgrade.SetActive(false);
        }
        //特判面具力量
        if (_roleType == GameLogicNew.RoleLogicNew.HeroType.IronFaceMan) {
            // IronFaceMan never shows the unlock panel. It has its own buy hint instead.
            unlockPanel.SetActive(false);

            // With the preview suit at SECOND or above, the buy hint is hidden. Otherwise it
            // follows IconFaceHasBuy, reread here because BuyIconFaceSuccess can set it after
            // Start.
            if (Singleton<SuitManager>.Instance.PreviewSuit(RoleLogicNew.HeroType.IronFaceMan) >= CLOTH_INDEX_TYPE.SECOND) {
                unlock_IconFace.SetActive(false);
            } else {
                IconFaceBuy = LocalInfoLogic.m_pIns.GetInt("IconFaceHasBuy", 0);
                unlock_IconFace.SetActive(IconFaceBuy == 0);
            }
        } else {
            unlock_IconFace.SetActive(false);
        }


        UnlockPanel_gemIcon.SetActive(false);
        UnlockPanel_goldIcon.SetActive(false);

        // Each pass of the loop overwrites the fields, so the last cost entry sets the label and
        // icon. When the result is null, both icons stay hidden and the cost label keeps its old
        // text.
        CurrencyTypeValuePair[] cCost = GameRunningData.m_pIns.ComputeUnlockNeed(PreSeeRoleType);

        if (cCost != null) {
            for (int key = 0; key < cCost.Length; key++) {
                Panel_cType = cCost[key].CurrencyType;
                Panel_NeedNum = cCost[key].CurrencyValue;
            }

            ExMethod.SetText(text_PanelUnlockCost, Panel_NeedNum);

            // Any currency other than GEM gets the gold icon.
            if (Panel_cType.Equals(CURRENCY_TYPE.GEM)) {
                UnlockPanel_gemIcon.SetActive(true);
            } else {
                UnlockPanel_goldIcon.SetActive(true);
            }
        }



        // The chip progress only updates for roles that RolePropertyManager lists with chips, and
        // never for BHSon or IronFaceMan. For the others the label keeps whatever text it last
        // showed.
        if (RolePropertyManager.m_pIns.ContainsChip(_roleType) && _roleType != GameLogicNew.RoleLogicNew.HeroType.BHSon && _roleType != GameLogicNew.RoleLogicNew.HeroType.IronFaceMan) {
            NewRoleConfig cfg = RolePropertyManager.m_pIns.GetRoleConfig(_roleType);
            StudyItemType roleChip = cfg.RoleChip;

            // PersistantCollectionMap is indexed directly, so the chip type must be present in it.
            CurRoleChipNum = GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[roleChip].ItemCount;
            NeedChipNum = cfg.ChipCountNeed;


            ExMethod.SetText(text_CurRoleChipNum, CurRoleChipNum);
            ExMethod.SetText(text_CurRoleNeedChipNum, "/" + NeedChipNum);

            string roleUnlockway = RoleUnlockWhereMap[roleChip];

            ExMethod.SetText(text_PanelNeedRoleNum, roleUnlockway);

            curRoleIcon.spriteName = IconTool.GetIconName(roleChip);
        }

        //更新full按钮
        updateFullSeeBtn();

        SuitPreviewLogic.m_pIns.UpdateSuitAboutShow(_roleType, Singleton<SuitManager>.Instance.PreviewSuit(_roleType));
    }

    /// <summary>
    /// 在非预览时回到这个界面，则自动取消 进化小特效(在对应方法被调用时取消)
    /// </summary>
    public void AutoCancelFullSee() {
        // Only obtained roles are touched. Their full-level flag is cleared. The wing is hidden
        // only when the role is below maximum level, so max-level roles keep it.
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState != HERO_STATE.NONE) {
            LocalInfoLogic.m_pIns.SetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0);

            if (GameRunningData.m_pIns.RoleLevelMax(PreSeeRoleType)) {
                return;
            }
            //角色等级未满可以回复正常
            CharacterManager.m_pIns.HideHeroWing();
        }
    }

    /// <summary>
    /// 预览前一个角色
    /// </summary>
    public void Invoke_LastPresentShowRole() {
        // No browsing during the tutorial.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        if (PreSeeRoleType != GameLogicNew.RoleLogicNew.HeroType.BHSon) {
            // Finds the predecessor by searching preNextRoleMap for the current role as a value.
            // This needs the values to be unique.
            PreSeeRoleType = ExMethod.GetKeyByValue(preNextRoleMap, PreSeeRoleType);

            GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);

            showCurHeroModel();

            ShowUnlockPanel(PreSeeRoleType);

            ShowCouldUpdateNumber();
        }
        // Reaching BHSon hides the "previous" arrow. "Next" is always shown after stepping back.
        if (PreSeeRoleType == GameLogicNew.RoleLogicNew.HeroType.BHSon) {
            LastRoleBtn.SetActive(false);
        }
        NextRoleBtn.SetActive(true);
        SoundController.m_pIns.PlaySoundByName("ChangeRoles");
        SuitCharacterPanel.m_pInstance.SwitchRole(PreSeeRoleType);
    }


    /// <summary>
    /// 激活当前预览的角色
    /// </summary>
    public void Invoke_ActiveCharacter() {
        // Activates the previewed role through GameRunningData.
        GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);
    }

    /// <summary>
    /// 解锁当前预览解锁的角色
    /// </summary>
    public void Invoke_UnlockCharacter() {
        // Unlocking goes through GameRunningData.UnlockHero.
        GameRunningData.m_pIns.UnlockHero(PreSeeRoleType);
    }

    /// <summary>
    /// IronFaceMan is unlocked through UnLockCharacterWin. Every other role uses
    /// SuitCharacterPanel's new-role popup.
    /// </summary>
    public void HandUnlockHero() {
        if (PreSeeRoleType != GameLogicNew.RoleLogicNew.HeroType.IronFaceMan) {
            SuitCharacterPanel.m_pInstance.ShowUnlockNewRolePop(PreSeeRoleType);
        //是面具力量则用单一基准来解锁
        } else {
            //解锁面具力量角色
            UnLockCharacterWin.m_pInstance.OnEnter(PreSeeRoleType);
        }
    }
    /// <summary>
    /// 这个方法是花费购买机制 “面具力量解锁资格”所触发的
    /// </summary>
    public void BuyIconFaceSuccess() {
        // Sets IronFaceMan to ACTIVE and hides its package tip. If this panel is not the current
        // one, the main panel's lock button is refreshed. Otherwise the hero is activated right
        // away.
        GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.IronFaceMan].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
        PopPackageLogic.m_pIns.IronFacePackageTipObj.gameObject.SetActive(false);

        if (UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL)
        {
            MainPanelLogic.m_pIns.RefreshLockBtn();
        }
        else {
            GameRunningData.m_pIns.ActiveHero(RoleLogicNew.HeroType.IronFaceMan);
        }

        // Shows the unlock success tip with the role's name and plays the level-up sound.
        PopPackageLogic.m_pIns.unlockSuccessTipObj.HandRoleSucesss(RoleLogicNew.HeroType.IronFaceMan, RolePropertyManager.m_pIns.GetRoleName(RoleLogicNew.HeroType.IronFaceMan));
        SoundController.m_pIns.PlaySoundByName("LevelUp");

        RefreshUpdateAndUnlockState();

        // Stores the bought flag that ShowUnlockPanel rereads, so the buy hint stays hidden on
        // later visits.
        LocalInfoLogic.m_pIns.SetInt("IconFaceHasBuy", 1);
        unlock_IconFace.SetActive(false);

        //免费挑选角色活动失效
        PopPackageLogic.m_pIns.HideNewYearPackage();
        // Ends the free-role activity: its package is hidden and its countdown is marked as over.
        TimeLimitActivityColdDown.instance.m_bIsCountDownOver = true;

        // The powerups panel's package display is refreshed only when that panel is the current
        // one.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.POWERUPS_PANEL)
        {
            PowerupsPanelLogic.m_pIns.UpdatePackageShow();
        }
    }


    /// <summary>
    /// 直接解锁并激活指定角色
    /// </summary>
    public void AutoLockRoleSuccess(int _RoleType) {
        // Sets the role ACTIVE and makes it the active hero, then shows the success tip and
        // redraws this panel for that role.
        GameRunningData.m_pIns.LoadedHeroInfoMap[_RoleType].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
        GameRunningData.m_pIns.ActiveHero(_RoleType);
        PopPackageLogic.m_pIns.unlockSuccessTipObj.HandRoleSucesss(_RoleType, RolePropertyManager.m_pIns.GetRoleName(_RoleType));
        SoundController.m_pIns.PlaySoundByName("GetProp");

        ShowUnlockPanel(_RoleType);

    }
    /// <summary>
    /// 切回第一个角色并穿上第一套装
    /// </summary>
    public void SelectSon() {
        // The three role packages are hidden first. The loop then steps back one role at a time so
        // that each step refreshes the model and panel, and finally BHSon is dressed in the FIRST
        // suit.
        goddesPackageObj.SetActive(false);
        mrRightPackageObj.SetActive(false);
        ironFackPackageObj.SetActive(false);

        while (PreSeeRoleType != GameLogicNew.RoleLogicNew.HeroType.BHSon) {
            Invoke_LastPresentShowRole();
        }

        SuitPreviewLogic.m_pIns.DressThisSuit(PreSeeRoleType, CLOTH_INDEX_TYPE.FIRST);
    }
    #endregion
    #region 从角色商店出发的开始游戏
    public void Invoke_StartGame() {
        // During the LV_2 tutorial the game starts only at dialog step 7, and that press also
        // finishes the forced tutorial.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2) {
            if (LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex != 7) {
                return;
            }
            DialogManager.m_pIns.ResetForceClick();
            Singleton<UpgradeTutorial>.Instance.FinishForceTutorial(false);
        }

        // First press on a locked role: the flag is set, the unlock popup opens, and the method
        // returns. Next press with the role still locked: the preview falls back to the current
        // hero. Because the flag is set, the block below then clears both flags and the game
        // starts.
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState == HERO_STATE.NONE) {
            if (!ShowNeedUnlockBeforeStartGame) {
                ShowNeedUnlockBeforeStartGame = true;
                HandUnlockHero();
                return;
            } else {
                PreSeeRoleType = GameRunningData.m_pIns.CurHeroType;
            }
        }

        #region 当角色没有穿戴套装时,先显示穿戴套装界面,玩家点击确定或者取消按钮之后进入游戏
        // When no prompt flag is set and the previewed suit is locked, the suit buy flow opens and
        // the start waits for another press. Any press that arrives with a flag set clears both
        // flags and goes on.
        if (!ShowNeedUnlockBeforeStartGame && !ShowCurSuitBeforeStartGame) {
            CLOTH_INDEX_TYPE suitLevel = Singleton<SuitManager>.Instance.PreviewSuit(PreSeeRoleType);
            if (!Singleton<SuitManager>.Instance.SuitIsUnlock(PreSeeRoleType, suitLevel)) {
                ShowCurSuitBeforeStartGame = true;
                SuitCharacterPanel.m_pInstance.Invoke_CharacterPanelBuySuitBtn();
                return;
            }
        } else {
            ShowNeedUnlockBeforeStartGame = false;
            ShowCurSuitBeforeStartGame = false;
        }
        #endregion
        // The selection sound is taken from GameRunningData.CurHeroType, not from the preview
        // role.
        RoleRunLogic.m_pIns.PlayHeroSound(HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetSelectedSoundName());

        // With no game mode, or in level mode, the level chooser opens. Any other mode goes to the
        // item-begin panel.
        if (Singleton<GameModeControl>.Instance.CurGameMode == GAME_MODE.NONE ||
            Singleton<GameModeControl>.Instance.IsInLevelMode()) {

            enterLevel();

        } else {
            UILogic.m_pIns.BringIn(PANEL_NAME.ITEMBEGIN_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
            GameRunningData.m_pIns.RegistItemBegin();
            ItemBeginPanelLogic.m_pIns.InitShow();
        }

        HideEffect();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// 显示当前预览角色可升级的数量
    /// </summary>
    public void ShowCouldUpdateNumber() {
        // Only the HP property's upgradeable count is shown. A count of zero or less hides the
        // label and clears its text.
        int canUpgradeNum = GameRunningData.m_pIns.GetCanUpgradeHeroSkillNum(PreSeeRoleType, RoleLogicNew.RolePropertyType.HP);
        if (canUpgradeNum <= 0) {
            couldUpdateNum.gameObject.SetActive(false);
            ExMethod.SetText(couldUpdateNum, string.Empty);
        } else {
            couldUpdateNum.gameObject.SetActive(true);
            ExMethod.SetText(couldUpdateNum, canUpgradeNum);
        }
    }
    #endregion
    #region 货币&物品相关界面跳转
    /// <summary>
    /// 点击增加金钱跳转
    /// </summary>
    public void Invoke_AddCoin() {
        // Opens the powerups panel on the Gold tab. Nothing happens during the tutorial.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        HideEffect();

        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
    }

    /// <summary>
    /// 点击增加体力跳转
    /// </summary>
    public void Invoke_AddCandy() {
        // Same as the coin button, but opens on the Candy tab.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        HideEffect();

        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
    }

    public void PlayNowHeroSound(int _roleType, string _soundName) {
        // Forwards straight to RoleRunLogic.
        RoleRunLogic.m_pIns.PlaySpecifyHeroSound(_roleType, _soundName);
    }

    /// <summary>
    /// 点击答题跳转的按钮
    /// </summary>
    public void Invoke_QuestionButton() {
        // Registers the question panel in GameRunningData and opens it on the rules view with the
        // remaining chances updated.
        UILogic.m_pIns.BringIn(PANEL_NAME.QUESTION_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        GameRunningData.m_pIns.RegistQuestion();
        QuestionPanelLogic.m_pIns.ChangeQuestionStateShow(QuestionState.REGULATION);
        QuestionPanelLogic.m_pIns.UpdateRemainChance();

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// 点击亲子悬赏跳转的按钮
    /// </summary>
    public void Invoke_ShowQinZi() {
        // Only brings the powerups panel in and pushes this one. No tab is selected.
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);

        SoundController.m_pIns.PlaySoundByName("Button");
    }
    #endregion

    /// <summary>
    /// 切换当前预览角色的满级预览状态
    /// </summary>
    public void Invoke_FullLevelBtn() {
        // Toggles the persisted per-role full-level flag. Turning it off hides the wing and
        // refreshes the preview model. Turning it on shows the wing and the special effect. Only
        // obtained roles have their upgrade and one-click-max buttons swapped.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1) {
            if (GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState != HERO_STATE.NONE) {
                button_Upgrade.SetActive(true);
                button_OneClickMax.SetActive(false);
            }

            LocalInfoLogic.m_pIns.SetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0);

            CharacterManager.m_pIns.HideHeroWing();
            FullTxt.spriteName = "Text_Full level";
            fullBtn.normalSprite = "Text_Full level";

            CharacterManager.m_pIns.UpdatePreviewSee();

        } else {
            if (GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState != HERO_STATE.NONE) {
                button_Upgrade.SetActive(false);
                button_OneClickMax.SetActive(true);
            }
            LocalInfoLogic.m_pIns.SetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 1);

            CharacterManager.m_pIns.ShowHeroWing();
            FullTxt.spriteName = "Text_Quxiao";
            fullBtn.normalSprite = "Text_Quxiao";

            RoleModel.m_pIns.ShowSpecialEffect();
        }
    }

    /// <summary>
    /// 进入灯笼商店
    /// </summary>
    public void Invoke_EnterLanternShop() {
        // Blocked during the tutorial. Otherwise it opens the lantern shop on top of this panel.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }

        UILogic.m_pIns.BringIn(PANEL_NAME.LANTERNSHOPPANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// The prize exchange, from the button that newEntityIcon marks.
    /// </summary>
    public void Invoke_EnterEntityShop() {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }

        // Opens the entity shop and pushes this panel.
        UILogic.m_pIns.BringIn(PANEL_NAME.ENTITYSHOP_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    private void OnEnable() {
        // A saved LastGameMode is restored as the current mode and then cleared to NONE, so it is
        // applied only once after returning.
        if (Singleton<GameModeControl>.Instance.LastGameMode != GAME_MODE.NONE) {
            Singleton<GameModeControl>.Instance.CurGameMode = Singleton<GameModeControl>.Instance.LastGameMode;
        }
        Singleton<GameModeControl>.Instance.LastGameMode = GAME_MODE.NONE;
        SceneBuilder.m_pIns.RestoreFirstRoadType();

        RoleModel.m_pIns.ActiveState = true;
        ShowCouldUpdateNumber();

        VipGiveClothAnimInit();
        // Runs the upgrade-count handler with the current value so the label is right even if the
        // event fired while the panel was disabled.
        onCouldUpgradeNumChangeHandler(Singleton<PowerupLogic>.Instance.CouldUpgradeItemNumbers);

        // Every hero position animation puts its weapon back in hand each time the panel is
        // enabled.
        for (int i = 0; i < RoleModel.m_pIns.HeroPosAnimLst.Count; ++i) {
            RoleModel.m_pIns.HeroPosAnimLst[i].RestoreWeaponInHand();
        }
    }

    private void OnDisable() {
        // Turns the role model off while the panel is disabled. OnEnable turns it back on.
        RoleModel.m_pIns.ActiveState = false;
    }

    public void VipGiveClothAnimInit() {
        // Hides tips from index GetMaxVipLevel()-1 down to 0, so vipTipArr must have at least that
        // many entries. Below max VIP, the tip at CurVipLevel is shown, so CurVipLevel must also
        // be a valid index.
        for (int i = Singleton<VipManager>.Instance.GetMaxVipLevel() - 1; i >= 0; i--) {
            vipTipArr[i].SetActive(false);
        }
        if (!Singleton<VipRunningData>.Instance.IsMaxVipLevel) {
            GiveClothAnimObj.SetActive(true);
            vipTipArr[Singleton<VipRunningData>.Instance.CurVipLevel].SetActive(true);
        } else {
            GiveClothAnimObj.SetActive(false);
        }
    }

    public void RefeshExChangeNum() {
        // Counts entries the player's lantern total can pay for and that are not redeemed yet.
        // Cloth entries are skipped when their suit is unlocked; other entries are skipped when
        // their "Gifts"+Index flag is 1. Example: with 30 lanterns and costs of 20, 30 and 40, at
        // most two entries count.
        IList<LanternShop> lanternShopLst = Singleton<LanternShopInfo>.Instance.GetLanternShopLst();
        m_nCanExchangeTypeNum = 0;
        int haveLanternNum = GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount;
        for (int i = 0; i < lanternShopLst.Count; ++i) {
            if (haveLanternNum >= lanternShopLst[i].LanternNum) {
                if (lanternShopLst[i].IsCloth) {
                    if (Singleton<SuitManager>.Instance.SuitIsUnlock(lanternShopLst[i].GiftContent1)) {
                        continue;
                    }
                } else {
                    if (LocalInfoLogic.m_pIns.GetInt("Gifts" + lanternShopLst[i].Index, 0) == 1) {
                        continue;
                    }
                }
                ++m_nCanExchangeTypeNum;
            }
        }
        // The badge is hidden when the count is zero and shown with the number otherwise.
        CanExchangeTypeNumText.gameObject.SetActive(m_nCanExchangeTypeNum != 0);
        ExMethod.SetText(CanExchangeTypeNumText, m_nCanExchangeTypeNum);
    }

    private void onCouldUpgradeNumChangeHandler(int _num) {
        // Zero hides the label. Any other value shows it with that number.
        if (_num == 0) {
            couldUpgradeNumTxt.gameObject.SetActive(false);
        } else {
            couldUpgradeNumTxt.gameObject.SetActive(true);
            ExMethod.SetText(couldUpgradeNumTxt, _num);
        }
    }

    public void ShowIconFacePackage() {
        PopPackageLogic.m_pIns.ShowIconFacePackage();
    }
    #region 排行榜&道具商店等
    /// <summary>
    /// Goes back to the previous panel, except during the tutorial.
    /// </summary>
    public void Invoke_Return() {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        UILogic.m_pIns.BringLastPanelIn();
    }

    /// <summary>
    /// Creates an EnterFunnyRankLogic on first access and reuses it after that.
    /// </summary>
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


    public void ShowSpecialOfferPackage() {
        PopPackageLogic.m_pIns.ShowSpecialOfferPackage();
    }
    public void ShowOverValuePackage() {
        PopPackageLogic.m_pIns.ShowOverValuePackage();
    }

    public void Invoke_OpenLimitActivityIntro() {
        PopPackageLogic.m_pIns.Invoke_OpenLimitActivityIntro();
    }

    public void Invoke_OpenIconFacePackage() {
        PopPackageLogic.m_pIns.Invoke_OpenIconFacePackage();
    }

    public void Invoke_UpgradeAllByOneClick() {
        // The button sound plays before the tutorial check, so it plays even when the purchase is
        // blocked.
        SoundController.m_pIns.PlaySoundByName("Button");
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }

        // Starts the Item15 purchase through PayManager.
        PayManager.m_pIns.callPluginPurchase(PayType.Item15);
    }


    #endregion
    #region 更改游戏模式按钮

    /// <summary>
    /// Opens level selection and pushes this panel.
    /// </summary>
    private void enterLevel() {
        UILogic.m_pIns.BringIn(PANEL_NAME.CHOICELEVEL_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    #endregion

    public void Invoke_EnterVipSystemPanel() {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.VIPSYSTEM_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        // Opens the VIP panel on top of this one and calls its OnEnter.
        VipSystemPanelLogic.m_pIns.OnEnter();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_ShowSummerPackage() {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        PopPackageLogic.m_pIns.ShowSummerPackage();
    }

    public void UpdateSummerPackageShow(bool _show) {
        // The summer package and the role packages are shown one at a time. Showing summer hides
        // all role packages, blocks them through couldShowOtherPack, and starts the countdown.
        // Hiding summer stops the countdown, allows role packages, and runs their selection at
        // once.
        summerPackageObj.SetActive(_show);
        if (_show) {
            goddesPackageObj.SetActive(false);
            mrRightPackageObj.SetActive(false);
            ironFackPackageObj.SetActive(false);
            couldShowOtherPack = false;
            SummerTimeLimit.m_pIns.StartCountDown();
        }
        else {
            if (SummerTimeLimit.m_pIns != null) {
                SummerTimeLimit.m_pIns.StopCountDown();
            }
            couldShowOtherPack = true;
            setNewPackageShow();
        }
    }
    /// <summary>
    /// 完成要刷新夏日礼包倒计时时调用的方法，此方法是关掉倒计时界面
    /// </summary>
    public void RefreshGiftState() {
        // Closes the summer package and its countdown, which lets the role packages show.
        UpdateSummerPackageShow(false);
    } 



    //角色礼包的显示规则 ：优先显示当前预览的未获得角色的礼包，然后从 paw，IronFace,goddess 中随机
    private void setNewPackageShow() {
        // All three role packages are hidden first and stay hidden while couldShowOtherPack is
        // false. A package is eligible when its gift is enabled and its role is not obtained. If
        // the preview role's own package is eligible, only that one is shown.
        goddesPackageObj.SetActive(false);
        mrRightPackageObj.SetActive(false);
        ironFackPackageObj.SetActive(false);

        if (!couldShowOtherPack) {
            return;
        }

        bool showGoddes = false;
        bool showPaw = false;
        bool showIronFace = false;
        if (Singleton<RoleGiftManager>.Instance.EnableGodGift != EnableRoleGiftType.NONE
            && GameRunningData.m_pIns.LoadedHeroInfoMap[RoleLogicNew.HeroType.BHFather].RoleRunningInfoObj.HeroState == HERO_STATE.NONE) {
            showPaw = true;
            if (PreSeeRoleType == GameLogicNew.RoleLogicNew.HeroType.BHFather) {
                mrRightPackageObj.SetActive(true);
                return;
            }
        }
        if (Singleton<RoleGiftManager>.Instance.EnableGodnessGift != EnableRoleGiftType.NONE
            && GameRunningData.m_pIns.LoadedHeroInfoMap[RoleLogicNew.HeroType.BHMother].RoleRunningInfoObj.HeroState == HERO_STATE.NONE) {
            showGoddes = true;
            if (PreSeeRoleType == GameLogicNew.RoleLogicNew.HeroType.BHMother) {
                goddesPackageObj.SetActive(true);
                return;
            }
        }
        if (Singleton<RoleGiftManager>.Instance.EnableIronFaceGift != EnableRoleGiftType.NONE
            && GameRunningData.m_pIns.LoadedHeroInfoMap[RoleLogicNew.HeroType.IronFaceMan].RoleRunningInfoObj.HeroState == HERO_STATE.NONE) {
            showIronFace = true;
            if (PreSeeRoleType == GameLogicNew.RoleLogicNew.HeroType.IronFaceMan) {
                ironFackPackageObj.SetActive(true);
                return;
            }
        }
        // The int form of Range gives 0 to 3: 0 favours MrRight, 1 the goddess, and 2 or 3
        // IronFace. If the favoured package is not eligible, the first eligible one in that same
        // order is shown. Example: only the goddess is eligible and the roll is 3, so the goddess
        // package is shown.
        int index = UnityEngine.Random.Range(0, 4);
        if (showPaw && index == 0)
        {
            mrRightPackageObj.SetActive(true);
        }
        else if (showGoddes && index == 1)
        {
            goddesPackageObj.SetActive(true);
        }
        else if (showIronFace && index >= 2)
        {
            ironFackPackageObj.SetActive(true);
        }
        else if (showPaw)
        {
            mrRightPackageObj.SetActive(true);
        }
        else if (showGoddes)
        {
            goddesPackageObj.SetActive(true);
        }
        else if (showIronFace)
        {
            ironFackPackageObj.SetActive(true);
        }
    }
    public void Invoke_ShowMrRightPack()
    {
        // The three gift-package buttons are blocked during the tutorial and otherwise open the
        // matching popup through PopPackageLogic.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        PopPackageLogic.m_pIns.ShowMrRightPackage();
    }
    public void Invoke_ShowGoddesPack()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        PopPackageLogic.m_pIns.ShowGoddesPackage();
    }
    public void Invoke_ShowIronPack()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        PopPackageLogic.m_pIns.ShowIconFacePackage();
    }

    private RoleInfoTip roleInfoTipObj
    {
        get {
            // Registered with PopPackageLogic on first access and cached after that.
            if (null == _roleInfoTipObj) {
                _roleInfoTipObj = PopPackageLogic.m_pIns.RegistTip<RoleInfoTip>("RoleInfoTip");
            }
            return _roleInfoTipObj;
        }
    }

    public void Invoke_ShowRoleInfo() {
    }

    private void Update() {
        // Checked every frame. The entity-shop icon and effect show only while the exchange shop
        // is enabled and either the entity activity or the next-7 activity is running.
        newEntityIcon.gameObject.SetActive(Singleton<EntityInfoManager>.Instance.EnableEntityExchangeShop && (Singleton<EntityInfoManager>.Instance.IsInEntityActivity || Singleton<EntityInfoManager>.Instance.IsNext7Activity));
        shopEffect.gameObject.SetActive(Singleton<EntityInfoManager>.Instance.EnableEntityExchangeShop && (Singleton<EntityInfoManager>.Instance.IsInEntityActivity || Singleton<EntityInfoManager>.Instance.IsNext7Activity));
    }
}
