using System;
using System.Collections.Generic;

/// <summary>
/// The server's offer settings: the control switches, the pop strategy windows and the hero gifts'
/// states.
/// </summary>
public class RoleGiftManager
{
    private RoleGiftManager() { }

    // The control switches (server control info; all off without it).
    public bool AllowEnterLevelWhenFull { get; set; }
    public bool EnableGiftPop { get; set; }
    public bool EnableFingerGuid { get; set; }
    public bool AllowShowPayInPausePanel { get; set; }
    public bool AllowShowActivityCenter { get; set; }
    public bool EnableComplain { get; set; }
    public bool AllowShowPKLottery { get; set; }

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
    /// Whether the guiding finger points at a gift, for the gifts of GiftStateMap.
    /// </summary>
    public IDictionary<ROLEGIFT_TYPE, bool> GiftFingerMap { get; private set; } = new Dictionary<ROLEGIFT_TYPE, bool>();

    /// <summary>
    /// Without the server's data every gift is off.
    /// </summary>
    public void InitGiftStateFail()
    {
        GiftStateMap.Clear();
        GiftFingerMap.Clear();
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
        GiftFingerMap.Clear();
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
                    GiftFingerMap[_giftStateLst[i].CurGiftType] = _giftStateLst[i].CurFingerState;
                }
            }
        }
    }

    private GIFT_STATE_TYPE getGiftState(ROLEGIFT_TYPE _gift)
    {
        return GiftStateMap.GetValueByKey(_gift, GIFT_STATE_TYPE.None);
    }

    /// <summary>
    /// The offer strategy when gems run short.
    /// </summary>
    public GIFT_STATE_TYPE CurGemBuyGift
    {
        get { return getGiftState(ROLEGIFT_TYPE.GEM_BUY); }
    }

    public bool EnableGemBuyFingerGuid
    {
        get { return GiftFingerMap.GetValueByKey(ROLEGIFT_TYPE.GEM_BUY, false); }
    }

    /// <summary>
    /// The offer strategy of the VIP purchase.
    /// </summary>
    public GIFT_STATE_TYPE CurVIPGiftType
    {
        get { return getGiftState(ROLEGIFT_TYPE.VIP); }
    }

    public bool EnableVIPFingerGuid
    {
        get { return GiftFingerMap.GetValueByKey(ROLEGIFT_TYPE.VIP, false); }
    }

    /// <summary>
    /// How the Mr Right pack is offered: its gift state's number, 0 when off.
    /// </summary>
    public RoleGiftEnableGodGiftType EnableGodGift
    {
        get { return (RoleGiftEnableGodGiftType)getGiftState(ROLEGIFT_TYPE.MR_RIGHT); }
    }

    /// <summary>
    /// How the goddess pack is offered: its gift state's number, 0 when off.
    /// </summary>
    public RoleGiftEnableGodnessGiftType EnableGodnessGift
    {
        get { return (RoleGiftEnableGodnessGiftType)getGiftState(ROLEGIFT_TYPE.GODDESS); }
    }

    /// <summary>
    /// The billing of the iron-face pack: that of the pop window open now while the gift is on,
    /// else UNKNOWN (off).
    /// </summary>
    public BILLING_TYPE EnableIronFaceGift
    {
        get { return getGiftState(ROLEGIFT_TYPE.IRON_FACE) == GIFT_STATE_TYPE.None ? BILLING_TYPE.UNKNOWN : CurPopBillingType; }
    }
}
