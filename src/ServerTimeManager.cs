/*
 * Keeps a server-based clock: each time sync stores the server time and the local time at that
 * moment, and Tick sets CurTime to the server time plus local time elapsed since. CurTime's setter
 * raises both date events when the date changes after its first set, and the sync handler raises
 * them too when the last saved server time falls on another date. TickEnable records whether the
 * last sync succeeded and gates Tick and IsNewDate. The constructor attaches the lottery and game
 * data refreshes to date changes.
 */
using System;
using MyTools;

public class ServerTimeManager
{
    /// <summary>
    /// true: 时间更新成功 并检测
    /// </summary>
    private bool tickEnable = false;

    private ServerTimeManager()
    {
        // Day changes reset the lottery allowances and the daily chances.
        OnDateChange4RefreshEvent += refreshAllowedLotteryCount;
        OnDateChange4RefreshEvent += _newDate => GamePlayerPrefsData.Instance.RefreshGameData();
        // Made now, so that the VIP counts hear every date change.
        _ = Singleton<VipRunningData>.Instance;
        ServerTime.OnGetServerTimeSuccess += onGetServerTimeSuccessHandler;
        ServerTime.OnGetServerTimeFailed += onGetServerTimeFailedHandler;
    }

    bool isInit = false;
    public static event System.Action<DateTime> OnDateChange4RefreshEvent;
    public event System.Action<bool> OnConnectNetEvent;

    public static event System.Action<DateTime> OnDateChangeEvent;

    private void refreshAllowedLotteryCount(DateTime _newDate)
    {
        // Resets the daily draw counts for each ticket type.
        Singleton<PKLotteryManager>.Instance.RefreshAllowedLC();
    }

    private void onGetServerTimeSuccessHandler(string[] _strs)
    {
        //2012-11-01 T04:50:05.617 Z
        DateTime retT = new DateTime();
        // Only the first string is parsed.
        retT = DateTime.Parse(_strs[0]);

        // Taken before CurTime is set, because that set flips isInit.
        bool firstSync = !isInit;
        // On the first sync the setter only marks itself initialised; on later syncs a date change
        // raises both events from the setter.
        CurTime = serverTimeWhenStart = retT;
        curLocalTimeWhenSuccess = DateTime.Now;

        LocalInfoLogic.m_pIns.SetString("curLoginTime", retT.ToString());

        TimeLimitActivityColdDown.instance.RefreshFaceIconGetNum();

        // Must be set before IsNewDate, which returns false while ticking is off.
        TickEnable = true;

        // Compares with LastServerTime from the previous sync, which is overwritten only at the
        // end. Saved last evening and synced this morning, the refresh event fires; on a later
        // sync crossing midnight it can fire from both the setter and here.
        if (IsNewDate() && OnDateChange4RefreshEvent != null)
        {
            OnDateChange4RefreshEvent(CurTime);
        }
        // A first sync on a new day is the VIP's date change too (free revives, daily award).
        if (firstSync && IsNewDate() && OnDateChangeEvent != null)
        {
            OnDateChangeEvent(CurTime);
        }
        LocalInfoLogic.m_pIns.SetString("LastServerTime", retT.ToString());
    }

    private void onGetServerTimeFailedHandler(string[] _strs)
    {
        TickEnable = false;
    }

    /// <summary>
    /// Set为true 说明服务器连接成功 时间准确
    /// </summary>
    public bool TickEnable
    {
        get { return tickEnable; }
        set 
        {
            // Fires on every set, even with an unchanged value, and before the field changes.
            if (OnConnectNetEvent != null)
                OnConnectNetEvent(value);
            tickEnable = value; 
        }
    }

    DateTime? lastServerTime
    {
        get
        {
            // An empty stored string gives null, which makes IsNewDate false.
            string _str = LocalInfoLogic.m_pIns.GetString("LastServerTime", "1/1/2016 12:00:00");
            if (_str.Equals(string.Empty))
            {
                return null;
            }
            return DateTime.Parse(_str);
        }
    }

    public bool IsNewDate()
    {
        // True only while ticking, with a stored last time whose date differs from CurTime's.
        return TickEnable && !(!lastServerTime.HasValue || lastServerTime.Value.Date == CurTime.Date);
    }

    //更新CurTime并触发相应的回调
    DateTime serverTimeWhenStart;//从服务器获取时间
    DateTime curLocalTimeWhenSuccess;//成功后本地当前时间

    /// <summary>
    /// Starts far in the past until the first sync sets it.
    /// </summary>
    DateTime curTime = DateTime.Now.AddYears(-1000);
    public DateTime CurTime
    {
        get { return curTime; }
        private set
        {
            // The first set only flags initialisation and raises nothing.
            if (!isInit)
            {
                isInit = true;
            }
            else if (curTime.Date != value.Date)
            {
                //角色实时状态持久化
                if (OnDateChangeEvent != null)
                {
                    OnDateChangeEvent(value);
                }
                if (OnDateChange4RefreshEvent != null)
                {
                    OnDateChange4RefreshEvent(value);
                }
            }
            curTime = value;
        }
    }
    public void Tick()
    {
        if (!TickEnable) return;
        // If the server said 10:00 when local time was 09:58 and local time is now 10:03, CurTime
        // becomes 10:05.
        CurTime = serverTimeWhenStart.Add(DateTime.Now.Subtract(curLocalTimeWhenSuccess));
    }
}
