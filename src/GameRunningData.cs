using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogicNew.ItemLogic;

/// <summary>
/// Scene script holding the state of the game being played: the player's currencies, heroes,
/// collection and statistics (kept in storage), and the settings of the current run.
/// </summary>
public class GameRunningData : MonoBehaviour
{
    public static GameRunningData m_pIns = null;

    /// <summary>
    /// The timed coin/gem activity is running, so this run earns its rates.
    /// </summary>
    public bool m_bIsActivityAwared;

    /// <summary>
    /// The build is the stand-alone carrier-game one, which shows the "more games" button.
    /// </summary>
    public bool m_bIsAloneEgame;

    /// <summary>
    /// The share of the hero's HP a full revive gives back.
    /// </summary>
    public float MaxReviveHP = 1f;

    /// <summary>
    /// A bought max level stays full when an outfit raises the hero's level cap.
    /// </summary>
    public bool IsFullLevelForEver = true;

    /// <summary>
    /// The run was revived with the super revive.
    /// </summary>
    public bool SuperReviveFlag;

    /// <summary>
    /// The series of level roads the level mode plays.
    /// </summary>
    public static int CurLevelSeries;

    /// <summary>
    /// The gems one missing chip costs when a hero is bought.
    /// </summary>
    public const int GemPerChip = 5;

    /// <summary>
    /// The settings: switches and the language as stored.
    /// </summary>
    public GameConfig GameConfigInfo { get; private set; }

    /// <summary>
    /// The player's gems and gold, kept in storage ("Currency&lt;type&gt;").
    /// </summary>
    public IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> CurrencyInfoMap { get; private set; }

    /// <summary>
    /// Every hero by HeroType, with the player's state of it.
    /// </summary>
    public IDictionary<int, LoadedHeroInfo> LoadedHeroInfoMap { get; private set; }

    public CollectionManager CollectionManager { get; private set; }

    /// <summary>
    /// Lifetime figures and the best single-run figures, kept in storage.
    /// </summary>
    public TotalStatistics TotalStatisticsInfo { get; private set; }
    public SingleStatistics SingleStatisticsInfo { get; private set; }

    /// <summary>
    /// The music volume the run asked for.
    /// </summary>
    public float MusicVolume { get; private set; }

    void Awake()
    {
        m_pIns = this;
        GameConfigInfo = new GameConfig(LocalInfoLogic.m_pIns.GetString("LanguageType", LANGUAGE_TYPE.CHINESE.ToString()).Convert2EnumType<LANGUAGE_TYPE>());

        CurrencyInfoMap = new Dictionary<CURRENCY_TYPE, CurrencyTypeValuePair>();
        foreach (CURRENCY_TYPE _type in new CURRENCY_TYPE[] { CURRENCY_TYPE.GEM, CURRENCY_TYPE.GOLD })
        {
            CurrencyTypeValuePair _pair = new CurrencyTypeValuePair(_type, LocalInfoLogic.m_pIns.GetInt("Currency" + _type, 0));
            _pair.OnCurrencyNumChange += (_value) => LocalInfoLogic.m_pIns.SetInt("Currency" + _type, _value);
            CurrencyInfoMap[_type] = _pair;
        }

        // The first hero is owned from the start.
        LoadedHeroInfoMap = new Dictionary<int, LoadedHeroInfo>();
        IList<NewRoleConfig> _configLst = RolePropertyManager.m_pIns.RoleConfigLst;
        for (int i = 0; i < _configLst.Count; i++)
        {
            int _role = _configLst[i].RoleType;
            HERO_STATE _default = _role == HeroType.BHSon ? HERO_STATE.ACTIVE : HERO_STATE.NONE;
            LoadedHeroInfoMap[_role] = new LoadedHeroInfo(_configLst[i], new RoleRunningInfo(_role, _default));
        }
        curHeroType = LocalInfoLogic.m_pIns.GetInt("CurHeroType", HeroType.BHSon);

        CollectionManager = new CollectionManager();

        TotalStatisticsInfo = new TotalStatistics();
        loadStatistics(TotalStatisticsInfo, "Total");
        TotalStatisticsInfo.GamePlayCount = LocalInfoLogic.m_pIns.GetInt("TotalGamePlayCount", 0);
        TotalStatisticsInfo.OnGamePlayCountChangeEvent += (_value) => LocalInfoLogic.m_pIns.SetInt("TotalGamePlayCount", _value);
        SingleStatisticsInfo = new SingleStatistics();
        loadStatistics(SingleStatisticsInfo, "Single");
    }

    void Start()
    {
        // The count of items that can be upgraded follows the currencies from the start.
        Singleton<PowerupLogic>.Instance.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    /// <summary>
    /// Reads the figures stored under the prefix and stores every later change.
    /// </summary>
    private void loadStatistics(SingleStatistics _info, string _prefix)
    {
        _info.Gold = LocalInfoLogic.m_pIns.GetInt(_prefix + "Gold", 0);
        _info.Gem = LocalInfoLogic.m_pIns.GetInt(_prefix + "Gem", 0);
        _info.Score = LocalInfoLogic.m_pIns.GetInt(_prefix + "Score", 0);
        _info.Length = LocalInfoLogic.m_pIns.GetInt(_prefix + "Length", 0);
        _info.MonsterKill = LocalInfoLogic.m_pIns.GetInt(_prefix + "MonsterKill", 0);
        _info.ReviveCount = LocalInfoLogic.m_pIns.GetInt(_prefix + "ReviveCount", 0);
        _info.OnGoldChangeEvent += (_value) => LocalInfoLogic.m_pIns.SetInt(_prefix + "Gold", _value);
        _info.OnGemChangeEvent += (_value) => LocalInfoLogic.m_pIns.SetInt(_prefix + "Gem", _value);
        _info.OnScoreChangeEvent += (_value) => LocalInfoLogic.m_pIns.SetInt(_prefix + "Score", _value);
        _info.OnLengthChangeEvent += (_value) => LocalInfoLogic.m_pIns.SetInt(_prefix + "Length", _value);
        _info.OnMonsterKillChangeEvent += (_value) => LocalInfoLogic.m_pIns.SetInt(_prefix + "MonsterKill", _value);
        _info.OnReviveCountChangeEvent += (_value) => LocalInfoLogic.m_pIns.SetInt(_prefix + "ReviveCount", _value);
    }

    #region 货币
    public void UpdateGem(int _value)
    {
        CurrencyInfoMap[CURRENCY_TYPE.GEM].AddCurrency(_value);
    }

    public void UpdateGold(int _value)
    {
        CurrencyInfoMap[CURRENCY_TYPE.GOLD].AddCurrency(_value);
    }

    /// <summary>
    /// The run's gold and gems join the player's.
    /// </summary>
    public void UpdateCurrencyInfo(CurStatistics _curStatistics)
    {
        UpdateGold(_curStatistics.Gold);
        UpdateGem(_curStatistics.Gem);
    }

    /// <summary>
    /// Grants a reward: currencies, run items, chips and lanterns, outfits, PK medals. Prizes of the
    /// real world are only logged (the server hands them out).
    /// </summary>
    public void AcceptReward(ChipType _type, int _count)
    {
        int _value = (int)_type;
        if (_type == ChipType.Coin)
            UpdateGold(_count);
        else if (_type == ChipType.Gem)
            UpdateGem(_count);
        else if (_type == ChipType.Lantern || (_value >= (int)ChipType.PanadaChip && _value <= (int)ChipType.MeiXianChip))
            CollectionManager.GetItem((StudyItemType)_value, _count);
        else if (_value >= (int)ChipType.IBDash && _value <= (int)ChipType.IBExHP)
            ItemClassManager.m_pIns.GetItem(_value, _count, true);
        else if (_value >= (int)ChipType.SonCloth_B && _value <= (int)ChipType.IronFaceManCloth_SS)
            Singleton<SuitManager>.Instance.UnlockRoleOneSuit(_type);
        else if (_type == ChipType.Cu || _type == ChipType.Ag || _type == ChipType.Au)
            Singleton<PKLotteryManager>.Instance.GetAndSave(_type.ToString(), _count);
        else
            Debug.Log("AcceptReward:\t" + _type + "\t" + _count);
    }

    public void AcceptReward(KeyValuePair<ChipType, int> _pair)
    {
        AcceptReward(_pair.Key, _pair.Value);
    }

    public void AcceptReward(StudyItemType _type, int _count)
    {
        // An empty gift slot gives nothing.
        if (_type == StudyItemType.WHEEL_CONTI_NATION)
            return;
        AcceptReward((ChipType)_type, _count);
    }

    /// <summary>
    /// Pays lanterns (or another collected item) in the lantern shop.
    /// </summary>
    public void LanternExchange(StudyItemType _type, int _count)
    {
        CollectionManager.GetItem(_type, -_count);
    }
    #endregion

    #region 角色
    private int curHeroType;
    /// <summary>
    /// The hero the player runs with, kept in storage.
    /// </summary>
    public int CurHeroType
    {
        get { return curHeroType; }
        set
        {
            curHeroType = value;
            LocalInfoLogic.m_pIns.SetInt("CurHeroType", value);
        }
    }

    public LoadedHeroInfo CurHeroInfo
    {
        get { return LoadedHeroInfoMap[CurHeroType]; }
    }

    /// <summary>
    /// An owned hero becomes the one the player runs with; a hero not owned changes nothing.
    /// </summary>
    public void ActiveHero(int _roleType)
    {
        if (LoadedHeroInfoMap[_roleType].RoleRunningInfoObj.HeroState == HERO_STATE.ACTIVE)
            CurHeroType = _roleType;
        // The hero panel, which activates its hero on every entry, shows the currencies from its
        // first entry on.
        if (UILogic.m_pIns != null && UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL && regist(CharacterPanelLogic.m_pIns))
            CharacterPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    /// <summary>
    /// Buys the hero when the currency is enough (ComputeUnlockNeed) and runs with it.
    /// </summary>
    public void UnlockHero(int _roleType)
    {
        RoleRunningInfo _info = LoadedHeroInfoMap[_roleType].RoleRunningInfoObj;
        if (_info.HeroState == HERO_STATE.ACTIVE)
            return;
        CurrencyTypeValuePair[] _need = ComputeUnlockNeed(_roleType);
        if (!CurrencyInfoMap.IsCurrencyEnough(_need))
            return;
        CurrencyInfoMap.UseCurrency(_need);
        _info.ChangeState(HERO_STATE.ACTIVE);
        ActiveHero(_roleType);
    }

    public void UnlockAllHero()
    {
        foreach (LoadedHeroInfo _info in LoadedHeroInfoMap.Values)
            _info.RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
    }

    /// <summary>
    /// The hero becomes owned once the player holds all the chips it needs.
    /// </summary>
    public void UnlockHeroByChips(StudyItemType _chip, int _roleType)
    {
        LoadedHeroInfo _info = LoadedHeroInfoMap[_roleType];
        if (_info.RoleRunningInfoObj.HeroState == HERO_STATE.ACTIVE || _info.RoleConfig.RoleChip != _chip)
            return;
        if (CollectionManager.PersistantCollectionMap[_chip].ItemCount >= _info.RoleConfig.ChipCountNeed)
            _info.RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
    }

    /// <summary>
    /// The price of a hero unlocked by chips: GemPerChip gems for each chip still missing. Nothing
    /// for a hero not unlocked by chips.
    /// </summary>
    public CurrencyTypeValuePair[] ComputeUnlockNeed(int _roleType)
    {
        NewRoleConfig _config = LoadedHeroInfoMap[_roleType].RoleConfig;
        if (!RolePropertyManager.m_pIns.ContainsChip(_roleType))
            return new CurrencyTypeValuePair[0];
        int _missing = Mathf.Max(0, _config.ChipCountNeed - CollectionManager.PersistantCollectionMap[_config.RoleChip].ItemCount);
        return new CurrencyTypeValuePair[] { new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, _missing * GemPerChip) };
    }

    /// <summary>
    /// The price of the hero together with one of its outfits.
    /// </summary>
    public CurrencyTypeValuePair[] ComputeUnlockNeed(int _roleType, Cloth _suit)
    {
        List<CurrencyTypeValuePair> _need = new List<CurrencyTypeValuePair>(ComputeUnlockNeed(_roleType));
        _need.Add(new CurrencyTypeValuePair(_suit.PriceType, _suit.PriceValue));
        return _need.ToArray();
    }

    /// <summary>
    /// The hero's HP level reached its max level.
    /// </summary>
    public bool RoleLevelMax(int _roleType)
    {
        return LoadedHeroInfoMap[_roleType].RoleRunningInfoObj.GetPropertyLevel(RolePropertyType.HP) >= RolePropertyManager.m_pIns.GetMaxRoleLevel(_roleType);
    }

    /// <summary>
    /// How many levels of the property an owned hero can still gain.
    /// </summary>
    public int GetCanUpgradeHeroSkillNum(int _roleType, int _propertyType)
    {
        RoleRunningInfo _info = LoadedHeroInfoMap[_roleType].RoleRunningInfoObj;
        if (_info.HeroState != HERO_STATE.ACTIVE)
            return 0;
        return Mathf.Max(0, RolePropertyManager.m_pIns.GetMaxRoleLevel(_roleType) - _info.GetPropertyLevel(_propertyType));
    }

    /// <summary>
    /// The gold one hero level costs, times the level the hero has.
    /// </summary>
    public const int GoldPerHeroLevel = 500;

    /// <summary>
    /// The price of the hero's next level.
    /// </summary>
    public CurrencyTypeValuePair ComputeUpgradeNeed(int _roleType)
    {
        return new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, LoadedHeroInfoMap[_roleType].RoleRunningInfoObj.GetPropertyLevel(RolePropertyType.HP) * GoldPerHeroLevel);
    }

    /// <summary>
    /// An owned hero below its max level gains a level for its price; short of gold, the
    /// need-more dialog pops and nothing changes.
    /// </summary>
    public bool UpgradeHero(int _roleType)
    {
        RoleRunningInfo _info = LoadedHeroInfoMap[_roleType].RoleRunningInfoObj;
        if (_info.HeroState != HERO_STATE.ACTIVE || RoleLevelMax(_roleType))
            return false;
        CurrencyTypeValuePair _need = ComputeUpgradeNeed(_roleType);
        if (!CurrencyInfoMap.IsCurrencyEnough(_need))
            return false;
        CurrencyInfoMap.UseCurrency(_need);
        _info.UpdateAndSavePropertyToFull(RolePropertyType.HP, _info.GetPropertyLevel(RolePropertyType.HP) + 1);
        return true;
    }

    /// <summary>
    /// The one-click max level was bought: the current hero reaches its max level, and the purchase
    /// is stored for it ("&lt;hero&gt;BuyMaxLevel").
    /// </summary>
    public void UpgradeAllByOneClickSuccess()
    {
        CurHeroInfo.RoleRunningInfoObj.UpdateAndSavePropertyToFull(RolePropertyType.HP, RolePropertyManager.m_pIns.GetMaxRoleLevel(CurHeroType));
        LocalInfoLogic.m_pIns.SetInt(CurHeroType + "BuyMaxLevel", 1);
    }
    #endregion

    #region 统计
    /// <summary>
    /// The run's figures join the lifetime ones, and the run is counted.
    /// </summary>
    public void UpdateTotalStatisticsInfo(CurStatistics _curStatistics)
    {
        TotalStatisticsInfo.Gold += _curStatistics.Gold;
        TotalStatisticsInfo.Gem += _curStatistics.Gem;
        TotalStatisticsInfo.Score += _curStatistics.Score;
        TotalStatisticsInfo.Length += _curStatistics.Length;
        TotalStatisticsInfo.MonsterKill += _curStatistics.MonsterKill;
        TotalStatisticsInfo.ReviveCount += _curStatistics.ReviveCount;
        TotalStatisticsInfo.GamePlayCount++;
    }

    /// <summary>
    /// Each best single-run figure takes the run's when the run beat it.
    /// </summary>
    public void UpdateSingleStatisticsInfo(CurStatistics _curStatistics)
    {
        SingleStatisticsInfo.Gold = Mathf.Max(SingleStatisticsInfo.Gold, _curStatistics.Gold);
        SingleStatisticsInfo.Gem = Mathf.Max(SingleStatisticsInfo.Gem, _curStatistics.Gem);
        SingleStatisticsInfo.Score = Mathf.Max(SingleStatisticsInfo.Score, _curStatistics.Score);
        SingleStatisticsInfo.Length = Mathf.Max(SingleStatisticsInfo.Length, _curStatistics.Length);
        SingleStatisticsInfo.MonsterKill = Mathf.Max(SingleStatisticsInfo.MonsterKill, _curStatistics.MonsterKill);
        SingleStatisticsInfo.ReviveCount = Mathf.Max(SingleStatisticsInfo.ReviveCount, _curStatistics.ReviveCount);
    }

    public Action<bool> OnForceSeeRankStateChangeEvent;

    private bool forceSeeRank;
    /// <summary>
    /// The rank panel must be seen before the next run; listeners hear every change.
    /// </summary>
    public bool ForceSeeRank
    {
        get { return forceSeeRank; }
        set
        {
            forceSeeRank = value;
            if (OnForceSeeRankStateChangeEvent != null)
                OnForceSeeRankStateChangeEvent(value);
        }
    }
    #endregion

    #region 面板绑定
    // Panels whose labels already follow the currencies or statistics.
    private readonly HashSet<object> registedSet = new HashSet<object>();

    private bool regist(object _panel)
    {
        return _panel != null && registedSet.Add(_panel);
    }

    public void RegistItemBegin()
    {
        if (regist(ItemBeginPanelLogic.m_pIns))
            ItemBeginPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    public void RegistPowerups(PowerupsPanelLogic _panel)
    {
        if (regist(_panel))
            _panel.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    public void RegistQuestion()
    {
        if (regist(QuestionPanelLogic.m_pIns))
            QuestionPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    /// <summary>
    /// The options panel's record page shows the lifetime and best figures.
    /// </summary>
    public void RegistOption()
    {
        if (regist(RecordPanelLogic.m_pIns))
        {
            RecordPanelLogic.m_pIns.BindTotalStatisticsInfoShow(TotalStatisticsInfo);
            RecordPanelLogic.m_pIns.BindSingleStatisticsInfoShow(SingleStatisticsInfo);
        }
    }
    #endregion

    #region 关卡与运行
    /// <summary>
    /// The config of the level being played.
    /// </summary>
    public LevelConfig LevelConfig
    {
        get { return Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId); }
    }

    /// <summary>
    /// The build is the China Telecom (egame) one, whose PK keeps the player's own hero.
    /// </summary>
    public bool Is4EgameDT
    {
        get { return m_bIsAloneEgame; }
    }

    public void ResetBounceTrick()
    {
        Singleton<BounceTrickManager>.Instance.Reset();
    }

    public void UpdateMusicVolume(float _volume)
    {
        MusicVolume = _volume;
    }
    #endregion
}
