using System.Collections.Generic;
using UnityEngine;
using GameLogicNew.ItemLogic;
using HeroType = GameLogicNew.RoleLogicNew.HeroType;

/// <summary>
/// The run's bookkeeping: the current run's figures (CurStatisticsInfo: distance, score, gold,
/// kills, revives), the hero's HP, the skills of the hero in use (CSV/RoleSkill), the begin items
/// and in-run items used, the coin magnet and the distance tips. RoleControl reports the distance
/// run each frame through AddDistance.
/// </summary>
public class RoleRunLogic : MonoBehaviour
{
    public static RoleRunLogic m_pIns = null;

    // Score for each unit run, each coin and each monster killed.
    public const int SCORE_PER_METER = 1;
    public const int SCORE_PER_COIN = 10;
    public const int SCORE_PER_KILL = 50;
    // A distance tip every DISTANCE_TIP_INTERVAL units.
    public const int DISTANCE_TIP_INTERVAL = 500;
    // HP at the start of a run, before the begin items (what the boss throws takes one each).
    public const int BASE_MAX_HP = 3;
    // The magnet pulls coins within SORB_COIN_RADIUS at SORB_COIN_SPEED units per second.
    public const float SORB_COIN_RADIUS = 8f;
    public const float SORB_COIN_SPEED = 30f;

    private readonly CurStatistics curStatisticsInfo = new CurStatistics();
    public CurStatistics CurStatisticsInfo
    {
        get { return curStatisticsInfo; }
    }

    [HideInInspector]
    public ModelLogic modelLogicObj;
    /// <summary>
    /// The hero's model: the ModelLogic on the hero (RoleControl's object, tag Player), whose
    /// transform is the model's root; always the current hero's model.
    /// </summary>
    public ModelLogic ModelLogicObj
    {
        get
        {
            if (null == modelLogicObj)
            {
                modelLogicObj = RoleControl.m_pIns.GetComponent<ModelLogic>();
                if (null == modelLogicObj)
                {
                    modelLogicObj = RoleControl.m_pIns.gameObject.AddComponent<ModelLogic>();
                }
            }
            // The current hero's model, swapped in when the hero changed.
            string _hero = HeroType.GetNameByType(GameRunningData.m_pIns.CurHeroType).ToUpper();
            if (null == modelLogicObj.CurrentModel || !modelLogicObj.CurrentModel.name.StartsWith(_hero))
            {
                modelLogicObj.InitRoleModel(_hero);
            }
            return modelLogicObj;
        }
    }

    /// <summary>
    /// The run opened with the plane (begin item or the EndlessDash skill).
    /// </summary>
    public bool IBPaperPlane { get; private set; }

    /// <summary>
    /// True while the hero is being reset or revived: a titan change then snaps back at once.
    /// </summary>
    public bool IsResetTitan { get; private set; }

    public int HP { get; private set; }
    public int MaxHP { get; private set; }

    private List<RoleSkill> roleSkillLst = new List<RoleSkill>();
    private IList<RoleSkill> _skillConfigLst;
    private IList<RoleSkill> skillConfigLst
    {
        get
        {
            if (null == _skillConfigLst)
            {
                _skillConfigLst = CSVTools.LoadAndAnalyse<RoleSkill>("CSV/RoleSkill");
            }
            return _skillConfigLst;
        }
    }

    private FinishPanelLogic finishPanel;
    private bool allowBeginItem;
    private float runDistance;
    private int lastTipDistance;
    private bool bSorbCoin;

    // Sound names of each hero start with its prefix ("Dad_" + "Waiting").
    private static readonly IDictionary<int, string> soundPrefixMap = new Dictionary<int, string>()
    {
        { HeroType.BHSon, "BigHead_" },
        { HeroType.BHFather, "Dad_" },
        { HeroType.BHMother, "Mum_" },
        { HeroType.Sugar, "Sugar_" },
        { HeroType.XiaoMing, "XiaoMing_" },
        { HeroType.MeiXian, "MeiXian_" },
        { HeroType.IronFaceMan, "IronFaceMan_" },
        { HeroType.Panada, "Panada_" },
    };

    void Awake()
    {
        m_pIns = this;
    }

    public void BindFinishPanel(FinishPanelLogic _finishPanel)
    {
        finishPanel = _finishPanel;
    }

    public FinishPanelLogic FinishPanel
    {
        get { return finishPanel; }
    }

    #region run start
    /// <summary>
    /// Figures back to 0, full HP, no magnet, no plane; the skills of the current hero.
    /// </summary>
    public void Reset()
    {
        curStatisticsInfo.Gold = 0;
        curStatisticsInfo.Gem = 0;
        curStatisticsInfo.Score = 0;
        curStatisticsInfo.Length = 0;
        curStatisticsInfo.MonsterKill = 0;
        curStatisticsInfo.ReviveCount = 0;
        runDistance = 0;
        lastTipDistance = 0;
        IBPaperPlane = false;
        IsResetTitan = false;
        MaxHP = BASE_MAX_HP;
        HP = MaxHP;
        SetEnableSorbCoin(false);
        RoleLogic.m_pIns.Reset();
        loadRoleSkill(GameRunningData.m_pIns.CurHeroType);
    }

    /// <summary>
    /// A new run; with _useBeginItem the begin items chosen may be applied when it really starts
    /// (GameRealStart).
    /// </summary>
    public void GameStart(bool _useBeginItem)
    {
        Reset();
        allowBeginItem = _useBeginItem;
    }

    /// <summary>
    /// The run really starts: with _useBeginItem the begin items chosen on the items panel are
    /// taken from the stock and applied (more HP, dash, the plane). The EndlessDash skill opens
    /// endless and rank runs with the plane.
    /// </summary>
    public void GameRealStart(bool _useBeginItem)
    {
        if (!_useBeginItem || !allowBeginItem)
        {
            return;
        }
        bool plane = false;
        ItemBeginPanelLogic panel = ItemBeginPanelLogic.m_pIns;
        if (panel != null)
        {
            if (panel.IBMoreHPInShop.IsItemUse)
            {
                useBeginItem(panel.IBMoreHPInShop.CurItemType);
            }
            if (panel.IBDashInShop.IsItemUse)
            {
                useBeginItem(panel.IBDashInShop.CurItemType);
            }
            plane = panel.IBPlaneInShop.IsItemUse;
        }
        if (IsContainSkillType(SkillType.EndlessDash)
            && (Singleton<GameModeControl>.Instance.IsInEndlessMode() || Singleton<GameModeControl>.Instance.IsInRankMode()))
        {
            plane = true;
        }
        if (plane && useBeginItem(ItemType.IBPlane))
        {
            IBPaperPlane = true;
        }
    }

    private bool useBeginItem(int _itemType)
    {
        if (!ItemClassManager.m_pIns.GetItem(_itemType, -1, false))
        {
            return false;
        }
        RoleLogic.m_pIns.AddItem(_itemType);
        return true;
    }
    #endregion

    #region skills
    private void loadRoleSkill(int _roleType)
    {
        roleSkillLst.Clear();
        for (int i = 0; i < skillConfigLst.Count; i++)
        {
            RoleSkill row = skillConfigLst[i];
            if (row.RoleType != _roleType)
            {
                continue;
            }
            RoleSkill skill = row.SkillType == SkillType.ExTicket ? new ExTicket() : new RoleSkill();
            skill.RoleType = row.RoleType;
            skill.SkillType = row.SkillType;
            skill.SkillEV = row.SkillEV;
            roleSkillLst.Add(skill);
        }
    }

    public bool IsContainSkillType(SkillType _type)
    {
        return GetRoleSkill(_type) != null;
    }

    /// <summary>
    /// The current hero's skill of that type, or null.
    /// </summary>
    public RoleSkill GetRoleSkill(SkillType _type)
    {
        if (roleSkillLst.Count == 0 || roleSkillLst[0].RoleType != GameRunningData.m_pIns.CurHeroType)
        {
            loadRoleSkill(GameRunningData.m_pIns.CurHeroType);
        }
        for (int i = 0; i < roleSkillLst.Count; i++)
        {
            if (roleSkillLst[i].SkillType == _type)
            {
                return roleSkillLst[i];
            }
        }
        return null;
    }
    #endregion

    #region items and HP
    /// <summary>
    /// An in-run item: one is taken from the stock and applied. False while the hero is not
    /// running, or with none left.
    /// </summary>
    public bool UseItem(int _itemType)
    {
        if (!RoleControl.m_pIns.IsRunning)
        {
            return false;
        }
        return useBeginItem(_itemType);
    }

    public void AddMaxHP(int _hp)
    {
        MaxHP += _hp;
        HP += _hp;
    }

    public void HealHP(int _hp)
    {
        HP = Mathf.Min(MaxHP, HP + _hp);
    }

    /// <summary>
    /// Takes _hp; true when none is left.
    /// </summary>
    public bool LoseHP(int _hp)
    {
        HP = Mathf.Max(0, HP - _hp);
        return HP == 0;
    }

    /// <summary>
    /// A revive gives back _rate of the max HP, at least 1.
    /// </summary>
    public void ReviveHP(float _rate)
    {
        HP = Mathf.Clamp(Mathf.RoundToInt(MaxHP * _rate), 1, MaxHP);
    }

    public void SetResetTitan(bool _reset)
    {
        IsResetTitan = _reset;
    }
    #endregion

    #region distance and score
    /// <summary>
    /// The hero ran _distance more units: distance and score are updated and shown.
    /// </summary>
    public void AddDistance(float _distance)
    {
        runDistance += _distance;
        UpdateCurStatisticsInfo();
        GameUIController.m_pIns.UpdateGameNumberDisplay();
    }

    /// <summary>
    /// Distance (whole units run) and score (distance, coins and kills) of the run so far.
    /// </summary>
    public void UpdateCurStatisticsInfo()
    {
        int length = (int)runDistance;
        if (curStatisticsInfo.Length != length)
        {
            curStatisticsInfo.Length = length;
        }
        int score = length * SCORE_PER_METER + curStatisticsInfo.Gold * SCORE_PER_COIN + curStatisticsInfo.MonsterKill * SCORE_PER_KILL;
        if (curStatisticsInfo.Score != score)
        {
            curStatisticsInfo.Score = score;
        }
    }

    /// <summary>
    /// The tip distance when _distance has passed the next multiple of DISTANCE_TIP_INTERVAL
    /// (once each), else -1.
    /// </summary>
    public int ProcDistanceTip(int _distance)
    {
        int tip = _distance / DISTANCE_TIP_INTERVAL * DISTANCE_TIP_INTERVAL;
        if (tip > lastTipDistance)
        {
            lastTipDistance = tip;
            return tip;
        }
        return -1;
    }
    #endregion

    #region coin magnet
    public void SetEnableSorbCoin(bool _enable)
    {
        bSorbCoin = _enable;
    }

    public bool IsSorbCoin
    {
        get { return bSorbCoin; }
    }

    /// <summary>
    /// While the magnet is on, coins near the hero are parented to it and fly to its middle, where
    /// the hero's box takes them.
    /// </summary>
    void Update()
    {
        if (!bSorbCoin || RoleControl.m_pIns == null || !RoleControl.m_pIns.IsRunning)
        {
            return;
        }
        Transform hero = RoleControl.m_pIns.transform;
        Vector3 center = hero.position + Vector3.up;
        GameObject[] coins = GameObject.FindGameObjectsWithTag(CommonStr.Instance.CoinStr);
        for (int i = 0; i < coins.Length; i++)
        {
            Transform coin = coins[i].transform;
            if (coin.parent != hero && Vector3.Distance(coin.position, center) < SORB_COIN_RADIUS)
            {
                coin.parent = hero;
            }
        }
        Coin[] sorbed = hero.GetComponentsInChildren<Coin>();
        for (int i = 0; i < sorbed.Length; i++)
        {
            sorbed[i].transform.position = Vector3.MoveTowards(sorbed[i].transform.position, center, SORB_COIN_SPEED * Time.deltaTime);
        }
    }
    #endregion

    #region sounds
    public void PlayHeroSound(string _soundName)
    {
        PlaySpecifyHeroSound(GameRunningData.m_pIns.CurHeroType, _soundName);
    }

    public void PlaySpecifyHeroSound(int _roleType, string _soundName)
    {
        SoundPlayerController.m_pIns.PlaySoundByName(soundPrefixMap[_roleType], _soundName);
    }
    #endregion
}
