/*
 * Keeps client state for a seasonal funny-rank leaderboard and turns play into submitted scores.
 * Each of the current and previous season has season info, an award table, a ranked list and the
 * player's own entry. FunnyRankLogic.Init builds them from a reply with cur_rank and pre_rank
 * sections. CallUpdate, polled against server time, sets BInActivity while the current season's
 * window is open; when the window closes it asks for the next season, and the reply moves the
 * current season into the "last" objects. FunnyRankData turns a run's monster kills or a right
 * answer into a count, adds it to SumCount, and submits it through FunnyRankLogic. The reply
 * refreshes the list and can raise OnRankChangeEvent.
 */
using System;
using System.Collections.Generic;
using LitJson;
using GameLogicNew;

/// <summary>
/// A leaderboard entry that also counts how often its player finished first, second and third.
/// </summary>
public class FunnyRankItem : RankItem
{
    public int Count1st;
    public int Count2nd;
    public int Count3rd;
    /// <summary>
    /// The base class fills the shared fields first, then the three counts are read as text.
    /// int.Parse turns "3" into 3 and throws FormatException on text that is not an integer.
    /// </summary>
    public override void FillValue(JsonData _json)
    {
        base.FillValue(_json);
        Count1st = int.Parse(_json["count1st"].ToString());
        Count2nd = int.Parse(_json["count2nd"].ToString());
        Count3rd = int.Parse(_json["count3rd"].ToString());
    }
}

/// <summary>
/// Adds the season's theme and its target game modes, both parsed from enum names by
/// Convert2EnumType.
/// </summary>
public class FunnyRankSeasonInfo : RankSeasonInfo
{
    public FUNNY_RANK_THEME FunnyRankTheme;
    public GAME_MODE_TYPE DestGameMode;
    public FunnyRankSeasonInfo(JsonData _json) : base(_json)
    {
        FunnyRankTheme = ExMethod.Convert2EnumType<FUNNY_RANK_THEME>(_json["theme"].ToString());
        DestGameMode = ExMethod.Convert2EnumType<GAME_MODE_TYPE>(_json["game_mode"].ToString());
    }
    /// <summary>
    /// Used only by the rollover path, which fills the object through Clone right after creating
    /// it.
    /// </summary>
    public FunnyRankSeasonInfo()
    {
    }
    /// <summary>
    /// Copies the base fields, then the two fields this class adds, so a rollover carries theme and
    /// mode into the last-season object.
    /// </summary>
    public void Clone(FunnyRankSeasonInfo _seasonInfo)
    {
        base.Clone(_seasonInfo);
        FunnyRankTheme = _seasonInfo.FunnyRankTheme;
        DestGameMode = _seasonInfo.DestGameMode;
    }
    /// <summary>
    /// The window is half-open: a time equal to StartTime is in the season, a time equal to EndTime
    /// is not.
    /// </summary>
    public bool BInRank(DateTime _curServerTime)
    {
        return _curServerTime.CompareTo(EndTime) < 0 && !(_curServerTime.CompareTo(StartTime) < 0);
    }

    public override string ToString()
    {
        // Tab-separated fields, in a form suited to log output.
        return SeasonID + "\t" + FunnyRankTheme + "\t" + RankName + "\t" + StartTime + "\t" + EndTime + "\t" + DestGameMode;
    }
}

/// <summary>
/// Every Init of these managers in this file is followed by FillSeasonID, which stamps the freshly
/// loaded items with the season they belong to.
/// </summary>
public class FunnyRankItemManager : ItemManager<FunnyRankItem>
{
    public int SeasonID = 0;
    public override void Init(LitJson.JsonData _json, Action<IList<FunnyRankItem>> _callback = null)
    {
        base.Init(_json, _callback);
    }
    public void FillSeasonID(int _seasonID)
    {
        SeasonID = _seasonID;
        for (int i = 0; i < ItemLst.Count; i++)
        {
            ItemLst[i].CurSeasonID = SeasonID;
        }
    }
}
public class FunnyRankLogic
{
    /// <summary>
    /// 上次趣味排行榜的赛季信息
    /// </summary>
    public FunnyRankSeasonInfo LastRankSeasonInfo;
    /// <summary>
    /// 当前趣味排行榜的赛季信息
    /// </summary>
    public FunnyRankSeasonInfo CurRankSeasonInfo;
    /// <summary>
    /// 上次趣味排行榜的奖励信息
    /// </summary>
    public RankAwardManager LastRankAwardManager;
    /// <summary>
    /// 当前趣味排行榜的奖励信息
    /// </summary>
    public RankAwardManager CurRankAwardManager;
    /// <summary>
    /// 上次趣味排行榜排名
    /// </summary>
    public FunnyRankItemManager LastRankManager;
    /// <summary>
    /// 当前趣味排行榜排名
    /// </summary>
    public FunnyRankItemManager CurRankManager;
    /// <summary>
    /// 上次趣味排行榜的自身信息
    /// </summary>
    public FunnyRankItem OwnLastRankInfo;
    /// <summary>
    /// 当前趣味排行榜的自身信息
    /// </summary>
    public FunnyRankItem OwnCurRankInfo;

    /// <summary>
    /// curLastRankinfo is the player's entry as it stood before the last submit; UpdateCurRankLst
    /// compares it with the reply. curOtherRankinfo holds the reply's next_player. Init creates
    /// both only in its current-season branch.
    /// </summary>
    private FunnyRankItem curLastRankinfo;
    private FunnyRankItem curOtherRankinfo;

    private bool bInActivity = false;

    public bool IsFromFunnyRankPanel;
    public bool IsCurFunnyRankLst;

    /// <summary>
    /// Arguments: the entry before the submit, the entry after it, the next player, and true when
    /// the rank number went down (improved).
    /// </summary>
    public static event Action<FunnyRankItem,FunnyRankItem,FunnyRankItem,bool> OnRankChangeEvent;

    /// <summary>
    /// Loads the season IDs last seen on this device, or -1 when none is stored; the two tip
    /// methods compare against them.
    /// </summary>
    private FunnyRankLogic()
    {
        localLastRankSeasonID = LocalInfoLogic.m_pIns.GetInt("LocalLastFunnyRankSeasonID", -1);
        localCurRankSeasonID = LocalInfoLogic.m_pIns.GetInt("LocalCurFunnyRankSeasonID", -1);
    }
    /// <summary>
    /// 初始化排行榜与赛季信息
    /// </summary>
    public void Init(JsonData _json)
    {
        // With no current season, every current-season field stays null but the player's own entry,
        // which registration fills in.
        if (_json["cur_rank"]["rank_info"] == null || _json["cur_rank"]["rank_info"].Equals(string.Empty))
        {
            OwnCurRankInfo = new FunnyRankItem();
        }
        else
        {
            // The season info comes first because its SeasonID is stamped onto the award table,
            // the list and the own entry.
            CurRankSeasonInfo = new FunnyRankSeasonInfo(_json["cur_rank"]["rank_info"]);
            CurRankAwardManager = new RankAwardManager();
            CurRankAwardManager.Init(_json["cur_rank"]["award_info"]);
            CurRankAwardManager.FillSeasonID(CurRankSeasonInfo.SeasonID);

            CurRankManager = new FunnyRankItemManager();
            CurRankManager.Init(_json["cur_rank"]["rank_list"]);
            CurRankManager.FillSeasonID(CurRankSeasonInfo.SeasonID);

            OwnCurRankInfo = new FunnyRankItem();
            // u_rank is optional. Without it, the own entry keeps its defaults until RegistSuccess
            // or a submit reply fills it.
            if (_json["cur_rank"].ContainsKey("u_rank"))
            {
                OwnCurRankInfo.Init(_json["cur_rank"]["u_rank"]);
            }
            OwnCurRankInfo.CurSeasonID = CurRankSeasonInfo.SeasonID;
            curLastRankinfo = new FunnyRankItem();
            curOtherRankinfo = new FunnyRankItem();
        }

        // Even without previous-season info, the player's previous entry is read when present, but
        // its CurSeasonID is then left unset.
        if (_json["pre_rank"]["rank_info"] == null || _json["pre_rank"]["rank_info"].Equals(string.Empty))
        {
            OwnLastRankInfo = new FunnyRankItem();
            if (_json["pre_rank"].ContainsKey("u_rank"))
            {
                OwnLastRankInfo.Init(_json["pre_rank"]["u_rank"]);
            }
        }
        else
        {
            LastRankSeasonInfo = new FunnyRankSeasonInfo(_json["pre_rank"]["rank_info"]);
            LastRankAwardManager = new RankAwardManager();
            LastRankAwardManager.Init(_json["pre_rank"]["award_info"]);
            LastRankAwardManager.FillSeasonID(LastRankSeasonInfo.SeasonID);

            LastRankManager = new FunnyRankItemManager();
            LastRankManager.Init(_json["pre_rank"]["rank_list"]);
            LastRankManager.FillSeasonID(LastRankSeasonInfo.SeasonID);
            OwnLastRankInfo = new FunnyRankItem();
            if (_json["pre_rank"].ContainsKey("u_rank"))
            {
                OwnLastRankInfo.Init(_json["pre_rank"]["u_rank"]);
            }
            OwnLastRankInfo.CurSeasonID = LastRankSeasonInfo.SeasonID;
        }

        // Both branches above set OwnCurRankInfo. This seeds SumCount with the server's score so
        // later submits add the run's count on top of it.
        if (null != OwnCurRankInfo)
        {
            Singleton<FunnyRankData>.Instance.UpdateSumCount(OwnCurRankInfo.CurScore);
        }

        // Runs only when both seasons' lists loaded.
        computeLastRank();

    }

    /// <summary>
    /// Marks players from the previous season's top three with their old place (1–3) in the current
    /// list and in the own entry. Example: last list A,B,C,D and current list with C first gives C
    /// a LastSeasonRank of 3, and D is never checked. Entries outside that top three keep whatever
    /// LastSeasonRank they already had.
    /// </summary>
    void computeLastRank()
    {
        if (null == CurRankManager || null == LastRankManager) return;
        // At most three previous places are considered, or fewer when the list is shorter.
        int _len = LastRankManager.ItemLst.Count > 3 ? 3 : LastRankManager.ItemLst.Count;
        for (int i = 0; i < _len; i++)
        {
            for (int j = 0; j < CurRankManager.ItemLst.Count; j++)
            {
                if (CurRankManager.ItemLst[j].UID == LastRankManager.ItemLst[i].UID)
                {
                    CurRankManager.ItemLst[j].LastSeasonRank = i + 1;
                    break;
                }
            }
        }
        for (int i = 0; i < _len; i++)
        {
            if (OwnCurRankInfo.UID == LastRankManager.ItemLst[i].UID)
            {
                OwnCurRankInfo.LastSeasonRank = i + 1;
                break;
            }
        }
    }
    /// <summary>
    /// Applies a submit reply: own entry, next player and list are reloaded. The old-place marks
    /// are then recomputed because the list was replaced, and the snapshot check runs only when
    /// _needAnim is true.
    /// </summary>
    public void UpdateCurRankLst(LitJson.JsonData _jsonData, bool _needAnim = false)
    {
        OwnCurRankInfo.Init(_jsonData["u_rank"]);
        curOtherRankinfo.Init(_jsonData["next_player"]);
        CurRankManager.Init(_jsonData["rank_list"]);
        CurRankManager.FillSeasonID(CurRankSeasonInfo.SeasonID);
        computeLastRank();
        // When no previous entry belongs to this player, it is reset to the current identity with
        // score 0 and rank -1.
        if (OwnLastRankInfo.UID == null || !OwnLastRankInfo.UID.Equals(OwnCurRankInfo.UID))
        {
            OwnLastRankInfo.UID = OwnCurRankInfo.UID;
            OwnLastRankInfo.CurScore = 0;
            OwnLastRankInfo.CurRank = -1;
            OwnLastRankInfo.IconName = OwnCurRankInfo.IconName;
            OwnLastRankInfo.UName = OwnCurRankInfo.UName;
        }
        if (_needAnim)
        {
            // Lower rank numbers are better. Old 10 and new 7 raise the event with true; old 7 and
            // new 10 raise it with false; equal ranks raise nothing. A rank of 0 or below means no
            // snapshot from an earlier submit, so no change event is raised.
            if (curLastRankinfo.CurRank > OwnCurRankInfo.CurRank)
            {
                if (null != OnRankChangeEvent)
                {
                    OnRankChangeEvent(curLastRankinfo, OwnCurRankInfo, curOtherRankinfo,true);
                }
            }
            else if (curLastRankinfo.CurRank > 0 && curLastRankinfo.CurRank < OwnCurRankInfo.CurRank)
            {
                if (null != OnRankChangeEvent)
                {
                    OnRankChangeEvent(curLastRankinfo, OwnCurRankInfo, curOtherRankinfo,false);
                }
            }
            
            // The snapshot moves to the new state after the comparison, so a later reply compares
            // against this one.
            curLastRankinfo.Clone(OwnCurRankInfo);
        }
        // SumCount follows the server's total, not a local sum.
        Singleton<FunnyRankData>.Instance.UpdateSumCount(OwnCurRankInfo.CurScore);
    }
    /// <summary>
    /// The snapshot is taken before the fields are overwritten so the reply can be compared with
    /// the old rank. _score is the new total, not an increment.
    /// </summary>
    public void UpdateServerRankInfo(int _score, int _roleType, int _roleLevel, string _decorateInfo, Action<string> _successCallback = null, Action<string> _failCallback = null)
    {
        curLastRankinfo.Clone(OwnCurRankInfo);
        OwnCurRankInfo.CurScore = _score;
        OwnCurRankInfo.RoleType = _roleType;
        OwnCurRankInfo.RoleLevel = _roleLevel;
        OwnCurRankInfo.DecorateInfo = _decorateInfo;
        Singleton<ServerLogic>.Instance.UpdateFunnyRankInfo(OwnCurRankInfo,_successCallback,_failCallback);
    }

    /// <summary>
    /// Both own entries are created in Init and must exist before this call. Each is given the
    /// account identity, score 0 and rank -1 (unranked).
    /// </summary>
    public void RegistSuccess(UserAccount _account)
    {
        OwnCurRankInfo.UName = _account.UName;
        OwnCurRankInfo.UID = _account.UID;
        OwnCurRankInfo.IconName = _account.UIconID;
        OwnCurRankInfo.CurScore = 0;
        OwnCurRankInfo.CurRank = -1;
        OwnLastRankInfo.UName = _account.UName;
        OwnLastRankInfo.UID = _account.UID;
        OwnLastRankInfo.IconName = _account.UIconID;
        OwnLastRankInfo.CurScore = 0;
        OwnLastRankInfo.CurRank = -1;
    }

    public bool BInActivity
    {
        get { return bInActivity; }
        private set { bInActivity = value; }
    }

    /// <summary>
    /// Polled state switch. Once a season ends, the flag is cleared before the request. The
    /// inactive branch then cannot turn it on again because the time is already past EndTime, so
    /// only one request is sent until a reply or failure.
    /// </summary>
    public void CallUpdate()
    {
        if (!Singleton<ServerTimeManager>.Instance.TickEnable)
        {
            BInActivity = false;
            return;
        }
        if (BInActivity)
        {
            // CurRankSeasonInfo is non-null here, because BInActivity only turns true after a
            // season info was checked.
            if (Singleton<ServerTimeManager>.Instance.CurTime.CompareTo(CurRankSeasonInfo.EndTime) >= 0)
            {
                BInActivity = false;
                Singleton<ServerLogic>.Instance.GetNextFunnySeasonInfo(OwnCurRankInfo.UID, CurRankSeasonInfo.SeasonID, getNextSeasonInfoSuccess, getNextSeasonInfoFail);
            }
        }
        else
        {
            if(null == CurRankSeasonInfo)
            {
                return;
            }
            // Same half-open window as BInRank.
            if (Singleton<ServerTimeManager>.Instance.CurTime.CompareTo(CurRankSeasonInfo.StartTime) >= 0)
            {
                if (Singleton<ServerTimeManager>.Instance.CurTime.CompareTo(CurRankSeasonInfo.EndTime) < 0)
                {
                    BInActivity = true;
                }
            }
        }
    }
    /// <summary>
    /// Rollover. The ended season and its awards are copied into the "last" objects, and the own
    /// current entry restarts at rank -1 with score 0.
    /// </summary>
    void getNextSeasonInfoSuccess(string _param)
    {
        UnityEngine.Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!getNextSeasonInfoSuccess:\t" + _param);
        // Rollover copies the ended season and its awards into the "last" objects before the reply
        // overwrites the current ones; they are made here when Init saw no previous season.
        if (null == LastRankSeasonInfo)
        {
            LastRankSeasonInfo = new FunnyRankSeasonInfo();
            LastRankAwardManager = new RankAwardManager();
            LastRankManager = new FunnyRankItemManager();
        }
        LastRankSeasonInfo.Clone(CurRankSeasonInfo);
        LastRankAwardManager.Clone(CurRankAwardManager);
        OwnCurRankInfo.CurRank = -1;
        OwnCurRankInfo.CurScore = 0;

        // The JSON is the text between the first and second '|': "x|{…}" yields "{…}".
        JsonData _json = JsonMapper.ToObject(_param.Split('|')[1]);

        LastRankManager.Init(_json["pre_rank"]["rank_list"]);
        LastRankManager.FillSeasonID(LastRankSeasonInfo.SeasonID);
        OwnLastRankInfo.Init(_json["pre_rank"]["u_rank"]);
        OwnLastRankInfo.CurSeasonID = LastRankSeasonInfo.SeasonID;
        // If the reply brings no new current season, CurRankSeasonInfo stays the ended one. The
        // window check below then fails (the time is past its EndTime), and BInActivity stays
        // false.
        if (_json["cur_rank"]["rank_info"] == null || _json["cur_rank"]["rank_info"].Equals(string.Empty))
        {
        }
        else
        {
            CurRankSeasonInfo = new FunnyRankSeasonInfo(_json["cur_rank"]["rank_info"]);
            CurRankManager.Init(_json["cur_rank"]["rank_list"]);
            CurRankManager.FillSeasonID(CurRankSeasonInfo.SeasonID);
            // Runs after both lists are reloaded, the last one above and the current one here.
            computeLastRank();
            CurRankAwardManager.Init(_json["cur_rank"]["award_info"]);
            CurRankAwardManager.FillSeasonID(CurRankSeasonInfo.SeasonID);
            OwnCurRankInfo.CurSeasonID = CurRankSeasonInfo.SeasonID;
        }

        if (Singleton<ServerTimeManager>.Instance.CurTime.CompareTo(CurRankSeasonInfo.StartTime) >= 0)
        {
            if (Singleton<ServerTimeManager>.Instance.CurTime.CompareTo(CurRankSeasonInfo.EndTime) < 0)
            {
                BInActivity = true;
            }
        }
        // Refreshes the list panel only if it is the panel on screen.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.FUNNYRANKLST_PANEL)
        {
            FunnyRankPanel.m_pIns.Invoke_ShowCurRankLst();
        }
        Singleton<FunnyRankData>.Instance.UpdateSumCount(OwnCurRankInfo.CurScore);
    }
    void getNextSeasonInfoFail(string _param)
    {
        UnityEngine.Debug.LogError("getNextSeasonInfoFail:\t" + _param);
        // The season has still ended: the next CallUpdate asks again.
        BInActivity = true;
    }
    /// <summary>
    /// Season IDs last seen on this device, persisted through LocalInfoLogic; -1 means none was
    /// stored.
    /// </summary>
    private int localLastRankSeasonID;
    private int localCurRankSeasonID;
    /// <summary>
    /// True once per new current season, but not on first ever use. Stored 5 and current 6 gives
    /// true and stores 6, so the next call gives false. Stored -1 gives false and stores the
    /// current ID.
    /// </summary>
    public bool CanNewRankStartTipShow()
    {
        
        bool canshow = false;
        if (localCurRankSeasonID != -1 && localCurRankSeasonID != CurRankSeasonInfo.SeasonID)
        {
            canshow = true;
        }
        //本地信息记录更新判定
        if (localCurRankSeasonID != CurRankSeasonInfo.SeasonID)
        {
            localCurRankSeasonID = CurRankSeasonInfo.SeasonID;
            LocalInfoLogic.m_pIns.SetInt("LocalCurFunnyRankSeasonID", localCurRankSeasonID);
        }
        return canshow;
    }
    /// <summary>
    /// Same rule for the previous season. With no LastRankSeasonInfo it returns false and stores
    /// nothing.
    /// </summary>
    public bool CanLastRankEndTipShow()
    {
        bool canshow = false;
        if (localLastRankSeasonID != -1 && LastRankSeasonInfo != null && localLastRankSeasonID != LastRankSeasonInfo.SeasonID)
        {
            canshow = true;
        }
        //本地信息记录更新判定
        if (LastRankSeasonInfo != null && localLastRankSeasonID != LastRankSeasonInfo.SeasonID)
        {
            localLastRankSeasonID = LastRankSeasonInfo.SeasonID;
            LocalInfoLogic.m_pIns.SetInt("LocalLastFunnyRankSeasonID", localLastRankSeasonID);
        }
        return canshow;
    }
}

/// <summary>
/// The player's count for the current funny-rank season.
/// </summary>
public class FunnyRankData
{
    /// <summary>
    /// SumCount is set through UpdateSumCount from the server's score.
    /// </summary>
    private FunnyRankData() { }

    /// <summary>
    /// The season's total as the server last ranked it.
    /// </summary>
    public int SumCount { get; private set; }

    public void UpdateSumCount(int _sumCount)
    {
        SumCount = _sumCount;
    }

    /// <summary>
    /// Holds the display info for the two known themes; GetFunyRankInfo throws KeyNotFoundException
    /// for any other theme.
    /// </summary>
    private static readonly IDictionary<FUNNY_RANK_THEME, FunnyRankThemeInfo> themeInfoMap = new Dictionary<FUNNY_RANK_THEME, FunnyRankThemeInfo>()
    {
        { FUNNY_RANK_THEME.KICK_MONSTER, new FunnyRankThemeInfo(FUNNY_RANK_THEME.KICK_MONSTER, ATLAS_TYPE.MAIN_ATLAS, "Icon_Hen", 68) },
        { FUNNY_RANK_THEME.ANSWER_QUESTION, new FunnyRankThemeInfo(FUNNY_RANK_THEME.ANSWER_QUESTION, ATLAS_TYPE.OTHER_ATLAS, "Icon_Question", 68) },
    };

    public FunnyRankThemeInfo GetFunyRankInfo(FUNNY_RANK_THEME _theme)
    {
        return themeInfoMap[_theme];
    }

    /// <summary>
    /// The theme's count of the current run (monsters kicked so far, in a season that counts the
    /// mode), or of the answer just given; added to SumCount when submitted.
    /// </summary>
    public int RunningSumCount4FinishPanel
    {
        // answerCount is used whenever kicks don't count, including outside a season.
        get { return countsKicks() ? RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill : answerCount; }
    }

    private int answerCount;

    /// <summary>
    /// A run starts from a count of 0.
    /// </summary>
    public void InitGame()
    {
        answerCount = 0;
    }

    /// <summary>
    /// The season is running, counts the current mode and the run kicked a monster: there is
    /// something to submit.
    /// </summary>
    public bool IsConditionMatch()
    {
        return countsKicks() && RunningSumCount4FinishPanel > 0;
    }

    /// <summary>
    /// A right answer counts one in a question season.
    /// </summary>
    public void AnswerQuestion()
    {
        if (!Singleton<ServerTimeManager>.Instance.TickEnable || !Singleton<FunnyRankLogic>.Instance.BInActivity || curTheme != FUNNY_RANK_THEME.ANSWER_QUESTION)
            return;
        // Set to 1, not incremented. Each right answer submits SumCount + 1, and the reply then
        // raises SumCount. Example: SumCount 4 submits 5, and the reply sets SumCount to 5.
        answerCount = 1;
        UpdateFunnyRankInfo(false);
    }

    /// <summary>
    /// Submits SumCount plus the running count with the current hero, its level and outfit; the reply
    /// updates the list (with the rank-change animation when _needAnim).
    /// </summary>
    public void UpdateFunnyRankInfo(bool _needAnim)
    {
        // The dictionary indexer throws if the current hero has no loaded entry. The level sent is
        // the hero's HP property level.
        int _role = GameRunningData.m_pIns.CurHeroType;
        int _level = GameRunningData.m_pIns.LoadedHeroInfoMap[_role].RoleRunningInfoObj.GetPropertyLevel(GameLogicNew.RoleLogicNew.RolePropertyType.HP);
        // The outfit goes to the server as the suit index in text form. The detail panel later
        // parses that text back as a 1-based index.
        Singleton<FunnyRankLogic>.Instance.UpdateServerRankInfo(SumCount + RunningSumCount4FinishPanel, _role, _level,
            Singleton<SuitManager>.Instance.NowDressSuitIndex(_role).ToString(),
            (_param) => Singleton<FunnyRankLogic>.Instance.UpdateCurRankLst(JsonMapper.ToObject(_param.Split('|')[1]), _needAnim),
            (_param) => UnityEngine.Debug.LogError("UpdateFunnyRankInfo fail:\t" + _param));
    }

    /// <summary>
    /// Reads CurRankSeasonInfo directly. The callers check BInActivity first and short-circuit, so
    /// it is read only while a season is active.
    /// </summary>
    private FUNNY_RANK_THEME curTheme
    {
        get { return Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme; }
    }

    private bool countsKicks()
    {
        return inSeasonOf(Singleton<GameModeControl>.Instance.CurGameMode) && curTheme == FUNNY_RANK_THEME.KICK_MONSTER;
    }

    /// <summary>
    /// DestGameMode is a set of flags. The mode is converted to the flag of the same name, and it
    /// matches when all of that flag's bits are in the set. Example: a season for modes A|B matches
    /// mode A.
    /// </summary>
    private bool inSeasonOf(GAME_MODE _mode)
    {
        if (!Singleton<ServerTimeManager>.Instance.TickEnable || !Singleton<FunnyRankLogic>.Instance.BInActivity || _mode == GAME_MODE.NONE)
            return false;
        GAME_MODE_TYPE _flag = _mode.ToString().Convert2EnumType<GAME_MODE_TYPE>();
        return (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.DestGameMode & _flag) == _flag;
    }
}
