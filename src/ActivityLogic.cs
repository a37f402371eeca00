/*
 * Turns the server's activity payload into time-limited coin and gem reward rates and drives an
 * activity view from them. onSuccess parses the payload into lists of super-role periods, weekly
 * slots, flash awards, role gifts and gift states. It also records the server clock against the
 * local clock and builds one start-sorted list of weekly slots, projected onto their next dates,
 * together with the flash awards. Every frame, Update advances the estimated server time, asks the
 * indexer which content applies, and reports countdowns, starts and finishes to the view. The
 * indexer, the content setter and Update share the activity window and the in-activity flag, so
 * the indexer's side effects decide what Update reports next.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Date range of a super-role period, parsed with DateTime.Parse; IsSuperRoleActive treats both
/// ends as inclusive.
/// </summary>
public struct SuperRoleInfo
{
    public DateTime StartDate;
    public DateTime FinishDate;
    public SuperRoleInfo(string _startDate, string _finishDate)
    {
        this.StartDate = DateTime.Parse(_startDate);
        this.FinishDate = DateTime.Parse(_finishDate);
    }
}

/// <summary>
/// Weekly recurring slot: a weekday (0 is Sunday, as in DayOfWeek), a start and finish given as
/// minutes since midnight, and the content string that carries the rates. For example, 600 and 720
/// mean 10:00 to 12:00.
/// </summary>
public struct WeeklyInfo: IComparable
{
    public DayOfWeek WeekDayID;
    public int ActivityID;
    public int StartTime;
    public int FinishTime;
    public string ActivityContent;
    public WeeklyInfo(string _weekID, string _activityID, string _startTime, string _finishTime, string _content)
    {
        this.WeekDayID = (DayOfWeek)(int.Parse(_weekID));
        this.ActivityID = int.Parse(_activityID);
        this.StartTime = int.Parse(_startTime);
        this.FinishTime = int.Parse(_finishTime);
        this.ActivityContent = _content;
    }

    public override string ToString()
    {
        return WeekDayID + "\t\t" + ActivityID + "\t\t" + this.StartTime + "\t\t" + this.FinishTime + "\t\t" + this.ActivityContent;
    }

    /// <summary>
    /// Entries with the same content sort by weekday with Sunday moved from 0 to 7, so Monday comes
    /// first and Sunday after Saturday (7 against 6). Different contents sort in descending string
    /// order. The cast throws if the argument is not a WeeklyInfo.
    /// </summary>
    public int CompareTo(object _obj)
    {
        WeeklyInfo _weeklyInfo = (WeeklyInfo)_obj;
        if (ActivityContent.Equals(_weeklyInfo.ActivityContent))
        {
            int src = WeekDayID == 0 ? 7 : (int)WeekDayID;
            int dst = _weeklyInfo.WeekDayID == 0 ? 7 : (int)_weeklyInfo.WeekDayID;
            if (src > dst)
                return 1;
            else if (src == dst)
                return 0;
            else return -1;
        }
        if (ActivityContent.CompareTo(_weeklyInfo.ActivityContent) > 0)
        {
            return -1;
        }
        return 1;
    }
}

/// <summary>
/// Weekly time slot for role gifts, in the same weekday and minutes-of-day format as WeeklyInfo but
/// without content; the whole list is handed to RoleGiftManager by Update.
/// </summary>
public struct RoleGiftInfo
{
    public DayOfWeek WeekDayID;
    public int ActivityID;
    public int StartTime;
    public int FinishTime;
    public RoleGiftInfo(string _weekID, string _activityID, string _startTime, string _finishTime)
    {
        this.WeekDayID = (DayOfWeek)(int.Parse(_weekID));
        this.ActivityID = int.Parse(_activityID);
        this.StartTime = int.Parse(_startTime);
        this.FinishTime = int.Parse(_finishTime);
    }

    public override string ToString()
    {
        return WeekDayID + "\t\t" + ActivityID + "\t\t" + this.StartTime + "\t\t" + this.FinishTime;
    }
}

/// <summary>
/// One-off activity with absolute start and finish times; the indexer checks these before any
/// weekly slot.
/// </summary>
public struct FlashAwardInfo
{
    public DateTime StartTime;
    public DateTime FinishTime;
    public string ActivityContent;
    public FlashAwardInfo(string _startTime, string _finishTime, string _content)
    {
        this.StartTime = DateTime.Parse(_startTime);
        this.FinishTime = DateTime.Parse(_finishTime);
        this.ActivityContent = _content;
    }
    public override string ToString()
    {
        return StartTime + "\t\t" + FinishTime + "\t\t" + ActivityContent;
    }
}

/// <summary>
/// Absolute start and finish of an activity, from either a flash award or a weekly slot projected
/// onto a calendar date. Instances sort by StartTime, so the indexer can take the first one that
/// starts after a given time.
/// </summary>
public struct IntegrateInfo: IComparable
{
    public DateTime StartTime;
    public DateTime FinishTime;
    public string ActivityContent;
    public IntegrateInfo(string _startTime, string _finishTime, string _content)
    {
        this.StartTime = DateTime.Parse(_startTime);
        this.FinishTime = DateTime.Parse(_finishTime);
        this.ActivityContent = _content;
    }

    public IntegrateInfo(FlashAwardInfo _flashAwardInfo)
    {
        this.StartTime = _flashAwardInfo.StartTime;
        this.FinishTime = _flashAwardInfo.FinishTime;
        this.ActivityContent = _flashAwardInfo.ActivityContent;
    }

    /// <summary>
    /// Projects a weekly slot onto its next date strictly after the current day, so the same
    /// weekday lands seven days later. Example: on a Wednesday (3), a Monday (1) slot adds 7 - (3 -
    /// 1) = 5 days, and a Friday (5) slot adds 5 - 3 = 2 days.
    /// </summary>
    public IntegrateInfo(WeeklyInfo _weeklyInfo, DateTime _curTime)
    {
        DateTime StartDateTime = _curTime;
        if (_weeklyInfo.WeekDayID <= _curTime.DayOfWeek)
            StartDateTime = StartDateTime.AddDays(7 - (_curTime.DayOfWeek - _weeklyInfo.WeekDayID));
        else
            StartDateTime = StartDateTime.AddDays(_weeklyInfo.WeekDayID - _curTime.DayOfWeek);
        // Minutes are split into hour and minute, e.g. 870 gives 14:30.
        this.StartTime = new DateTime(StartDateTime.Year, StartDateTime.Month, StartDateTime.Day,
                            _weeklyInfo.StartTime / 60, _weeklyInfo.StartTime % 60, 0);
        // A finish of 1440 or more would mean hour 24, which the DateTime constructor rejects, so
        // it is capped at 23:59:59 of the same day.
        if (_weeklyInfo.FinishTime / 60 > 23)
            this.FinishTime = new DateTime(StartDateTime.Year, StartDateTime.Month, StartDateTime.Day,
                                23, 59, 59);
        else
            this.FinishTime = new DateTime(StartDateTime.Year, StartDateTime.Month, StartDateTime.Day,
                                _weeklyInfo.FinishTime / 60, _weeklyInfo.FinishTime % 60, 0);
        this.ActivityContent = _weeklyInfo.ActivityContent;
    }

    public int CompareTo(object _obj)
    {
        IntegrateInfo _integrateInfo = (IntegrateInfo)_obj;
        if (StartTime > _integrateInfo.StartTime)
            return 1;
        else if (StartTime == _integrateInfo.StartTime)
            return 0;
        return -1;
    }

    public override string ToString()
    {
        return StartTime + "\t\t" + FinishTime + "\t\t" + ActivityContent;
    }
}

public partial class ActivityLogic : MonoBehaviour
{
    /// <summary>
    /// Keys allowed before the colon in a content entry; any parsed type other than COIN or GEM
    /// logs an error and leaves the rates unchanged.
    /// </summary>
    public enum ActivityType
    {
        NONE = 0,
        COIN = 1,
        GEM = 2
    }

    private string url;
    private IActivityView activityView;
    /// <summary>
    /// Gates Update: set true when a payload arrives in onSuccess and false in onFail.
    /// </summary>
    private bool tickEnable;
    private DateTime curServerTime;
    /// <summary>
    /// Window of the current or next activity, written only by the indexer and read by Update for
    /// countdowns.
    /// </summary>
    private DateTime activityStartTime;
    private DateTime activityFinishTime;
    private float coinRate;
    private float gemRate;
    /// <summary>
    /// True while the estimated server time is inside the activity window; the rate getters return
    /// 1 while it is false.
    /// </summary>
    private bool bInActivity = false;

    public IList<SuperRoleInfo> SuperRoleLst = new List<SuperRoleInfo>();
    public List<WeeklyInfo> WeeklyInfoLst = new List<WeeklyInfo>();
    public IList<FlashAwardInfo> FlashAwardInfoLst = new List<FlashAwardInfo>();
    /// <summary>
    /// Weekly slots projected onto their next dates plus the flash awards, sorted by start time and
    /// rebuilt on every successful fetch.
    /// </summary>
    public List<IntegrateInfo> IntergrateInfoLst = new List<IntegrateInfo>();
    public IList<RoleGiftInfo> RoleGiftInfoLst = new List<RoleGiftInfo>();
    public IList<RoleGiftStateInfo> RoleGiftStateLst = new List<RoleGiftStateInfo>();

    /// <summary>
    /// Set in Awake to the instance that woke last.
    /// </summary>
    public static ActivityLogic m_pIns = null;
    private void Awake()
    {
        m_pIns = this;
        // Calls RoleGiftManager.InitGiftStateFail at wake, before any payload can arrive.
        Singleton<RoleGiftManager>.Instance.InitGiftStateFail();
    }

    void Start()
    {
        CoinRate = 1.0f;
        GemRate = 1.0f;
    }

    /// <summary>
    /// Unpacks the project identity fields and forwards them, with the request function and the
    /// view, to fetchInfo.
    /// </summary>
    public void FetchInfo(IProjectInfo _projectInfo, System.Action<string, Action<string>, Action<string>> _requestServerFunc,
        IActivityView _activityView)
    {
        fetchInfo(_projectInfo.IDG, _projectInfo.KEY, _projectInfo.ChannelID, _projectInfo.VersionName,
            _projectInfo.MobileType, _projectInfo.DBEnv, _requestServerFunc, _activityView);
    }

    public bool TickEnable
    {
        get { return tickEnable; }
    }

    /// <summary>
    /// The payload is split on '|' and only its second part is parsed as JSON. Sections whose text
    /// is "-1" count as empty. Each list is cleared first, so a new fetch replaces the old entries
    /// instead of appending to them.
    /// </summary>
    void onSuccess(string _param)
    {
        tickEnable = true;
        string[] pArray = _param.Split('|');
        JsonData jsonData = JsonMapper.ToObject(pArray[1]);
        JsonData SuperRoleData = jsonData["SuperRole"];
        SuperRoleLst.Clear();
        if (!SuperRoleData.ToString().Equals("-1"))
        {
            for (int i = 0; i < SuperRoleData.Count; ++i)
            {
                JsonData _curRoleData = SuperRoleData[i];
                SuperRoleLst.Add(new SuperRoleInfo(_curRoleData["START_DATE"].ToString(), _curRoleData["FINISH_DATE"].ToString()));
            }
        }

        JsonData WeeklyData = jsonData["Weekly"];
        WeeklyInfoLst.Clear();
        if (!WeeklyData.ToString().Equals("-1"))
        {
            for (int i = 0; i < WeeklyData.Count; ++i)
            {   
                JsonData _curWeeklyData = WeeklyData[i];
                WeeklyInfoLst.Add(new WeeklyInfo(_curWeeklyData["WEEKDAY_ID"].ToString(),
                    _curWeeklyData["ACTIVITY_ID"].ToString(), _curWeeklyData["START_TIME"].ToString(),
                    _curWeeklyData["FINISH_TIME"].ToString(), _curWeeklyData["ACTIVITY_CONTENT"].ToString()));
            }
        }

        JsonData FlashAwardData = jsonData["FlashAward"];
        FlashAwardInfoLst.Clear();
        if (!FlashAwardData.ToString().Equals("-1"))
        {
            for (int i = 0; i < FlashAwardData.Count; ++i)
            {
                JsonData _curFlashAwardData = FlashAwardData[i];
                FlashAwardInfoLst.Add(new FlashAwardInfo(_curFlashAwardData["START_TIME"].ToString(), 
                    _curFlashAwardData["FINISH_TIME"].ToString(), _curFlashAwardData["ACTIVITY_CONTENT"].ToString()));
            }
        }
        JsonData RoleGiftInfoData = jsonData["RolesGiftsTime"];
        RoleGiftInfoLst.Clear();
        for (int i = 0; i < RoleGiftInfoData.Count; ++i)
        {
            JsonData _curRoleGiftInfo = RoleGiftInfoData[i];
            RoleGiftInfoLst.Add(new RoleGiftInfo(_curRoleGiftInfo["WEEKDAY_ID"].ToString(),
                    _curRoleGiftInfo["ACTIVITY_ID"].ToString(), _curRoleGiftInfo["START_TIME"].ToString(),
                    _curRoleGiftInfo["FINISH_TIME"].ToString()));
        }
        JsonData RolesGiftsStateData = jsonData["RolesGiftsState"];
        RoleGiftStateLst.Clear();
        for (int i = 0; i < RolesGiftsStateData.Count; ++i)
        {
            RoleGiftStateLst.Add(new RoleGiftStateInfo(RolesGiftsStateData[i]));
        }
        // The entity section is read by EntityInfoManager from the same JSON object.
        Singleton<EntityInfoManager>.Instance.Init(jsonData);
        JsonData _serverCurTime = jsonData["CurTime"];
        // Server time and local time are captured together; Update later adds the locally elapsed
        // time to this server time.
        ServerTimeWhenStart = DateTime.Parse(_serverCurTime.ToString());
        StartTime = DateTime.Now;
        // Content is chosen through the setter, which notifies the view and reloads the rates.
        // _setNextTimes is true, so an upcoming slot also sets the window used for the countdown.
        curActivityContent = this[ServerTimeWhenStart, true];
        IntergrateInfoLst.Clear();
        for (int i = 0; i < WeeklyInfoLst.Count; ++i)
        {
            IntergrateInfoLst.Add(new IntegrateInfo(WeeklyInfoLst[i], ServerTimeWhenStart));
        }
        for (int i = 0; i < FlashAwardInfoLst.Count; ++i)
        {
            IntergrateInfoLst.Add(new IntegrateInfo(FlashAwardInfoLst[i]));
        }
        // Sort uses IntegrateInfo.CompareTo, ascending by start time.
        IntergrateInfoLst.Sort();
    }

    public DateTime StartTime { get; private set; }

    public DateTime ServerTimeWhenStart { get; private set; }
    /// <summary>
    /// The setter recomputes content only when the calendar date changes, because weekly slots are
    /// looked up by weekday. The first assignment always differs from the default date, so the
    /// first tick also recomputes.
    /// </summary>
    public DateTime CurServerTime
    {
        get { return curServerTime; }
        private set
        {
            if (curServerTime.Date != value.Date)
                curActivityContent = this[value, true];
            curServerTime = value;
        }
    }

    string _curActivityContent = string.Empty;
    string curActivityContent
    {
        get { return _curActivityContent; }
        // When the content changes, the view is notified, then the rate fields are re-parsed. A
        // type that is absent from the new content goes back to 1.
        set
        {
            // Assigning the same content again is ignored, so the view hears only about real
            // changes.
            if (!_curActivityContent.Equals(value))
            {
                _curActivityContent = value;
                activityView.OnActivityChangeEvent(_curActivityContent, this.activityStartTime, this.activityFinishTime);
                this.CoinRate = 1.0f;
                this.GemRate = 1.0f;
                // Content is 'TYPE:rate' entries joined by ';'. For example, 'COIN:2;GEM:1.5' sets
                // coin 2 and gem 1.5. Empty entries and entries without exactly one colon are
                // skipped. The setter calls activityView, so the view must be set before content
                // changes.
                string[] pArray = _curActivityContent.Split(';');
                for(int i = 0; i < pArray.Length; ++i)
                {
                    if(!pArray[i].Equals(string.Empty))
                    {
                        string[] pSplit = pArray[i].Split(':');
                        if(pSplit.Length == 2)
                        {
                            ActivityType curActivityType = pSplit[0].Convert2EnumType<ActivityType>();
                            if (curActivityType == ActivityType.COIN)
                                this.CoinRate = float.Parse(pSplit[1]);
                            else if (curActivityType == ActivityType.GEM)
                                this.GemRate = float.Parse(pSplit[1]);
                            else
                                Debug.LogError("ActivityType Type Not Exists!");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parses a content string by the same rules as the content setter but changes no state. It
    /// returns the coin rate as Key and the gem rate as Value, each 1 when absent, e.g. 'GEM:3'
    /// gives (1, 3).
    /// </summary>
    public KeyValuePair<float, float> GetCoinGemRatePair(string _curActivityContent)
    {
        float coinRate = 1, gemRate = 1;
        string[] pArray = _curActivityContent.Split(';');
        for (int i = 0; i < pArray.Length; ++i)
        {
            if (!pArray[i].Equals(string.Empty))
            {
                string[] pSplit = pArray[i].Split(':');
                if (pSplit.Length == 2)
                {
                    ActivityType curActivityType = pSplit[0].Convert2EnumType<ActivityType>();
                    if (curActivityType == ActivityType.COIN)
                        coinRate = float.Parse(pSplit[1]);
                    else if (curActivityType == ActivityType.GEM)
                        gemRate = float.Parse(pSplit[1]);
                    else
                        Debug.LogError("ActivityType Type Not Exists!");
                }
            }
        }
        return new KeyValuePair<float, float>(coinRate, gemRate);
    }

    /// <summary>
    /// The stored rate applies only while bInActivity is true; otherwise the getter returns 1.
    /// Start and onFail reset the stored value to 1.
    /// </summary>
    public float CoinRate
    {
        get
        {
            if (!bInActivity)
                return 1.0f;
            return coinRate;
        }
        private set
        {
            this.coinRate = value;
        }
    }
    public float GemRate
    {
        get
        {
            if (!bInActivity)
                return 1.0f;
            return gemRate;
        }
        private set
        {
            this.gemRate = value;
        }
    }
    /// <summary>
    /// True when any super-role period contains CurServerTime, both ends inclusive; false for an
    /// empty list.
    /// </summary>
    public bool IsSuperRoleActive()
    {
        if(SuperRoleLst.Count == 0)
            return false;
        for (int i = 0; i < SuperRoleLst.Count; ++i)
        {
            if(SuperRoleLst[i].StartDate.CompareTo(this.CurServerTime) <= 0
                && SuperRoleLst[i].FinishDate.CompareTo(this.CurServerTime) >= 0)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 1.先查询当日的日常活动
    /// 2.再查询后续的活动
    /// </summary>
    public string this[DateTime _curTime, bool _setNextTimes = false]
    {
        // Besides returning content, the getter overwrites bInActivity and often the activity
        // window. Lookup order: a flash award containing _curTime, then a weekly slot today
        // containing the minute of day (both leave bInActivity true). Next comes the first slot
        // today, in list order, starting at or after now, then the first combined entry starting
        // later, else an empty string.
        get
        {
            this.bInActivity = true;
            int i = 0;
            for (i = 0; i < FlashAwardInfoLst.Count; ++i)
            {
                if (FlashAwardInfoLst[i].StartTime.CompareTo(_curTime) <= 0
                    && FlashAwardInfoLst[i].FinishTime.CompareTo(_curTime) >= 0)
                {
                    this.activityStartTime = FlashAwardInfoLst[i].StartTime;
                    this.activityFinishTime = FlashAwardInfoLst[i].FinishTime;
                    return FlashAwardInfoLst[i].ActivityContent;
                }
            }
            // Minute of day, e.g. 14:30 gives 870, compared with the slots' minute values; seconds
            // are dropped.
            int curTime = _curTime.Minute + _curTime.Hour * 60;
            for (i = 0; i < WeeklyInfoLst.Count; ++i)
            {
                if (WeeklyInfoLst[i].WeekDayID == _curTime.DayOfWeek)
                {
                    if (WeeklyInfoLst[i].StartTime <= curTime && WeeklyInfoLst[i].FinishTime >= curTime)
                    {
                        this.activityStartTime = new DateTime(_curTime.Year, _curTime.Month, _curTime.Day,
                            WeeklyInfoLst[i].StartTime / 60, WeeklyInfoLst[i].StartTime % 60, 0);
                        if (WeeklyInfoLst[i].FinishTime / 60 > 23)
                            this.activityFinishTime = new DateTime(_curTime.Year, _curTime.Month, _curTime.Day,
                                23, 59, 59);
                        else
                            this.activityFinishTime = new DateTime(_curTime.Year, _curTime.Month, _curTime.Day,
                                WeeklyInfoLst[i].FinishTime / 60, WeeklyInfoLst[i].FinishTime % 60, 0);
                        return WeeklyInfoLst[i].ActivityContent;
                    }
                }
            }
            // Nothing is active from here on, so any content returned is an upcoming one and the
            // rates fall back to 1.
            this.bInActivity = false;
            for (i = 0; i < WeeklyInfoLst.Count; ++i)
            {
                if (WeeklyInfoLst[i].WeekDayID == _curTime.DayOfWeek)
                {
                    if (WeeklyInfoLst[i].StartTime >= curTime)
                    {
                        // Without _setNextTimes only the content is returned, and the window keeps
                        // its old values.
                        if (_setNextTimes)
                        {
                            this.activityStartTime = new DateTime(_curTime.Year, _curTime.Month, _curTime.Day,
                                WeeklyInfoLst[i].StartTime / 60, WeeklyInfoLst[i].StartTime % 60, 0);
                            if (WeeklyInfoLst[i].FinishTime / 60 > 23)
                                this.activityFinishTime = new DateTime(_curTime.Year, _curTime.Month, _curTime.Day,
                                    23, 59, 59);
                            else
                                this.activityFinishTime = new DateTime(_curTime.Year, _curTime.Month, _curTime.Day,
                                    WeeklyInfoLst[i].FinishTime / 60, WeeklyInfoLst[i].FinishTime % 60, 0);
                        }
                        return WeeklyInfoLst[i].ActivityContent;
                    }
                }
            }
            // Because the list is sorted by start, the first entry starting after _curTime is the
            // soonest; here the window is set regardless of _setNextTimes.
            for (i = 0; i < IntergrateInfoLst.Count; ++i)
            {
                if (IntergrateInfoLst[i].StartTime.CompareTo(_curTime) > 0)
                {
                    this.activityStartTime = IntergrateInfoLst[i].StartTime;
                    this.activityFinishTime = IntergrateInfoLst[i].FinishTime;
                    return IntergrateInfoLst[i].ActivityContent;
                }
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Runs only after a successful fetch. Estimated server time is the server time at fetch plus
    /// the local time elapsed since then: fetched at server 10:00 with 90 seconds passed locally
    /// gives 10:01:30.
    /// </summary>
    void Update()
    {
        if (!this.tickEnable)
            return;
        CurServerTime = ServerTimeWhenStart.Add(DateTime.Now.Subtract(StartTime));
        // Gift pop strategy and entity state are ticked before the activity checks, so they run
        // even when there is no activity content.
        Singleton<RoleGiftManager>.Instance.UpdatePopStrategy(CurServerTime);
        Singleton<EntityInfoManager>.Instance.TickCurEntityInfo(CurServerTime);
        // With no current or upcoming content, the view is told the activity finished every frame,
        // and the gift state update at the end is skipped.
        if (curActivityContent.Equals(string.Empty))
        {
            this.activityView.OnActivityFinish();
            return;
        }
        else
        {
            if (bInActivity)
            {
                // At or past the finish, the next content is looked up with _setNextTimes so the
                // window moves to the upcoming slot, then the finish is reported.
                if (CurServerTime.CompareTo(activityFinishTime) >= 0)
                {
                    this.bInActivity = false;
                    this.curActivityContent = this[CurServerTime, true];
                    this.activityView.OnActivityFinish();
                }
                else
                {
                    activityView.OnActivityPreFinish(activityFinishTime.Subtract(CurServerTime));
                }
            }
            else
            {
                // While the start is still ahead or exactly now, the countdown to start is shown.
                // Once it passes, the window check turns bInActivity on and reports the start with
                // the time left.
                if (activityStartTime.CompareTo(CurServerTime) >= 0)
                    activityView.OnActivityPreStart(activityStartTime.Subtract(CurServerTime));
                else
                {
                    if (CurServerTime.CompareTo(activityStartTime) >= 0 &&
                        CurServerTime.CompareTo(activityFinishTime) <= 0)
                    {
                        this.bInActivity = true;
                        activityView.OnActivityStart(activityFinishTime.Subtract(CurServerTime));
                    }
                    else
                        activityView.OnActivityFinish();
                }
            }
        }
        // Reached only when content exists, after this frame's activity state is settled.
        Singleton<RoleGiftManager>.Instance.UpdateGiftStateSuccess(RoleGiftInfoLst, RoleGiftStateLst, CurServerTime);
    }

    /// <summary>
    /// Stops ticking and resets the stored rates to 1; lists from an earlier success are left as
    /// they were.
    /// </summary>
    void onFail(string _param)
    {
        tickEnable = false;
        this.CoinRate = 1.0f;
        this.GemRate = 1.0f;
        Debug.LogError("ActivityLogic onFail result = \t\t" + _param);
    }
}
