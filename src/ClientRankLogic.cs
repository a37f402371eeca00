using System;
using LitJson;

/// <summary>
/// The championship ladder from the server: the current and previous season, their award tables,
/// lists and the player's own entries.
/// </summary>
public class ClientRankLogic
{
    public RankSeasonInfo LastRankSeasonInfo;
    public RankSeasonInfo CurRankSeasonInfo;
    public RankAwardManager LastRankAwardManager;
    public RankAwardManager CurRankAwardManager;
    public RankItemManager LastRankManager;
    public RankItemManager CurRankManager;
    public RankItem OwnLastRankInfo;
    public RankItem OwnCurRankInfo;

    public static event Action<RankItem, RankItem, RankItem, bool> OnRankChangeEvent;

    private int localLastRankSeasonID;
    private int localCurRankSeasonID;

    private ClientRankLogic()
    {
        // -1: no season seen yet.
        localLastRankSeasonID = LocalInfoLogic.m_pIns.GetInt("LocalLastRankSeasonID", -1);
        localCurRankSeasonID = LocalInfoLogic.m_pIns.GetInt("LocalCurRankSeasonID", -1);
    }

    /// <summary>
    /// From the rank info reply: cur_rank and pre_rank, each with rank_info (null when there is no
    /// such season), award_info, rank_list and u_rank.
    /// </summary>
    public void Init(JsonData _json)
    {
        JsonData cur = _json["cur_rank"];
        if (cur["rank_info"] != null)
        {
            CurRankSeasonInfo = new RankSeasonInfo(cur["rank_info"]);
            CurRankAwardManager = new RankAwardManager();
            CurRankAwardManager.Init(cur["award_info"]);
            CurRankAwardManager.FillSeasonID(CurRankSeasonInfo.SeasonID);
            CurRankManager = new RankItemManager();
            CurRankManager.Init(cur["rank_list"]);
            CurRankManager.FillSeasonID(CurRankSeasonInfo.SeasonID);
            OwnCurRankInfo = new RankItem();
            OwnCurRankInfo.Init(cur["u_rank"]);
            OwnCurRankInfo.CurSeasonID = CurRankSeasonInfo.SeasonID;
        }

        JsonData pre = _json["pre_rank"];
        OwnLastRankInfo = new RankItem();
        // Unranked last season: the panel shows "none" for a negative rank.
        OwnLastRankInfo.CurRank = -1;
        OwnLastRankInfo.Init(pre["u_rank"]);
        if (pre["rank_info"] != null)
        {
            LastRankSeasonInfo = new RankSeasonInfo(pre["rank_info"]);
            LastRankAwardManager = new RankAwardManager();
            LastRankAwardManager.Init(pre["award_info"]);
            LastRankAwardManager.FillSeasonID(LastRankSeasonInfo.SeasonID);
            LastRankManager = new RankItemManager();
            LastRankManager.Init(pre["rank_list"]);
            LastRankManager.FillSeasonID(LastRankSeasonInfo.SeasonID);
            OwnLastRankInfo.CurSeasonID = LastRankSeasonInfo.SeasonID;
        }
    }

    /// <summary>
    /// Submits a championship run's score with the current hero, its level and outfit. The reply
    /// is the new list; when the player's place changed since the last list, OnRankChangeEvent
    /// tells of the rise (with the player passed) or the drop.
    /// </summary>
    public void UpdateServerRankInfo(int _score)
    {
        RankItem _before = new RankItem();
        _before.Clone(OwnCurRankInfo);
        int _role = GameRunningData.m_pIns.CurHeroType;
        OwnCurRankInfo.CurScore = _score;
        OwnCurRankInfo.RoleType = _role;
        OwnCurRankInfo.RoleLevel = GameRunningData.m_pIns.LoadedHeroInfoMap[_role].RoleRunningInfoObj.GetPropertyLevel(GameLogicNew.RoleLogicNew.RolePropertyType.HP);
        OwnCurRankInfo.DecorateInfo = Singleton<SuitManager>.Instance.NowDressSuitIndex(_role).ToString();
        Singleton<ServerLogic>.Instance.UpdateRankInfo(OwnCurRankInfo,
            _reply => updateCurRankLst(_before, JsonMapper.ToObject(_reply.Split('|')[1])),
            _error => UnityEngine.Debug.LogError("UpdateRankInfo fail:\t" + _error));
    }

    void updateCurRankLst(RankItem _before, JsonData _json)
    {
        OwnCurRankInfo.Init(_json["u_rank"]);
        OwnCurRankInfo.CurSeasonID = CurRankSeasonInfo.SeasonID;
        RankItem _other = new RankItem();
        _other.Init(_json["next_player"]);
        CurRankManager.Init(_json["rank_list"]);
        CurRankManager.FillSeasonID(CurRankSeasonInfo.SeasonID);
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKLST_PANEL)
        {
            RankPanel.m_pIns.Invoke_ShowCurRankLst();
        }
        // No change to tell before a first place (rank 0 or less) or when the place is kept.
        if (_before.CurRank > 0 && _before.CurRank != OwnCurRankInfo.CurRank && OnRankChangeEvent != null)
        {
            OnRankChangeEvent(_before, OwnCurRankInfo, _other, OwnCurRankInfo.CurRank < _before.CurRank);
        }
    }

    /// <summary>
    /// True while the server clock runs inside the current season.
    /// </summary>
    public bool BInActivity
    {
        get
        {
            return Singleton<ServerTimeManager>.Instance.TickEnable && CurRankSeasonInfo != null
                && CurRankSeasonInfo.BInRank(Singleton<ServerTimeManager>.Instance.CurTime);
        }
    }

    /// <summary>
    /// Once per new season; a first run only records it. Needs CurRankSeasonInfo.
    /// </summary>
    public bool CanNewRankStartTipShow()
    {
        bool canshow = localCurRankSeasonID != -1 && localCurRankSeasonID != CurRankSeasonInfo.SeasonID;
        if (localCurRankSeasonID != CurRankSeasonInfo.SeasonID)
        {
            localCurRankSeasonID = CurRankSeasonInfo.SeasonID;
            LocalInfoLogic.m_pIns.SetInt("LocalCurRankSeasonID", localCurRankSeasonID);
        }
        return canshow;
    }

    /// <summary>
    /// Once per ended season; never while no previous season is known.
    /// </summary>
    public bool CanLastRankEndTipShow()
    {
        if (LastRankSeasonInfo == null) return false;
        bool canshow = localLastRankSeasonID != -1 && localLastRankSeasonID != LastRankSeasonInfo.SeasonID;
        if (localLastRankSeasonID != LastRankSeasonInfo.SeasonID)
        {
            localLastRankSeasonID = LastRankSeasonInfo.SeasonID;
            LocalInfoLogic.m_pIns.SetInt("LocalLastRankSeasonID", localLastRankSeasonID);
        }
        return canshow;
    }
}
