using System;
using System.Collections.Generic;

/// <summary>
/// The server's offer settings: the pop strategy windows and the hero gifts' states.
/// </summary>
public class RoleGiftManager
{
    private RoleGiftManager() { }

    /// <summary>
    /// The control switches' pop windows.
    /// </summary>
    public IList<PopStrategy> PopStrategyLst = new List<PopStrategy>();

    /// <summary>
    /// The billing of the pop window open now; UNKNOWN outside every window.
    /// </summary>
    public BILLING_TYPE CurPopBillingType { get; private set; }

    /// <summary>
    /// Each gift's state, for the gifts whose time window is open; a gift not here is off.
    /// </summary>
    public IDictionary<ROLEGIFT_TYPE, GIFT_STATE_TYPE> GiftStateMap { get; private set; } = new Dictionary<ROLEGIFT_TYPE, GIFT_STATE_TYPE>();

    /// <summary>
    /// Without the server's data every gift is off.
    /// </summary>
    public void InitGiftStateFail()
    {
        GiftStateMap.Clear();
    }

    public void UpdatePopStrategy(DateTime _curTime)
    {
        CurPopBillingType = BILLING_TYPE.UNKNOWN;
        for (int i = 0; i < PopStrategyLst.Count; i++)
        {
            if (PopStrategyLst[i].StartTime <= _curTime && _curTime < PopStrategyLst[i].FinishTime)
                CurPopBillingType = PopStrategyLst[i].BillingType;
        }
    }

    /// <summary>
    /// A gift takes its state while one of its windows (ActivityID = gift id; weekday and minutes
    /// of the day) holds the current time.
    /// </summary>
    public void UpdateGiftStateSuccess(IList<RoleGiftInfo> _giftInfoLst, IList<RoleGiftStateInfo> _giftStateLst, DateTime _curTime)
    {
        GiftStateMap.Clear();
        int minute = _curTime.Hour * 60 + _curTime.Minute;
        for (int i = 0; i < _giftStateLst.Count; i++)
        {
            for (int j = 0; j < _giftInfoLst.Count; j++)
            {
                RoleGiftInfo window = _giftInfoLst[j];
                if (window.ActivityID == (int)_giftStateLst[i].CurGiftType && window.WeekDayID == _curTime.DayOfWeek
                    && window.StartTime <= minute && minute < window.FinishTime)
                {
                    GiftStateMap[_giftStateLst[i].CurGiftType] = _giftStateLst[i].CurGiftState;
                }
            }
        }
    }
}
