using System.Collections.Generic;

/// <summary>
/// The add-up login award: every day the player takes the daily awards counts one more login
/// day, and that count's award from CSV/DailyLog (the last row again past the end of the table)
/// is given once a day and shown in the gift award tip. Days come from the server clock; the
/// count and the last counted day are stored as AddUpLogDays and AddUpLogDate.
/// </summary>
public class DailyLogLogic
{
    /// <summary>
    /// True when the daily awards were asked for with the get button; false when they come with a
    /// VIP upgrade, which pops no login award.
    /// </summary>
    public bool GetAwardstate;

    private IList<DailyLogRow> _awardLst;
    private IList<DailyLogRow> awardLst
    {
        get
        {
            if (null == _awardLst)
            {
                _awardLst = CSVTools.LoadAndAnalyse<DailyLogRow>("CSV/DailyLog");
            }
            return _awardLst;
        }
    }

    private DailyLogLogic()
    {
    }

    public void PopAddUpLogAward()
    {
        if (!GetAwardstate || !Singleton<ServerTimeManager>.Instance.TickEnable)
        {
            return;
        }
        string _today = Singleton<ServerTimeManager>.Instance.CurTime.Date.ToString("yyyy-MM-dd");
        if (LocalInfoLogic.m_pIns.GetString("AddUpLogDate", string.Empty) == _today)
        {
            return;
        }
        int _days = LocalInfoLogic.m_pIns.GetInt("AddUpLogDays", 0) + 1;
        LocalInfoLogic.m_pIns.SetInt("AddUpLogDays", _days);
        LocalInfoLogic.m_pIns.SetString("AddUpLogDate", _today);
        GetAwardstate = false;

        IDictionary<ChipType, int> _awardMap = getAwardMap(_days);
        foreach (KeyValuePair<ChipType, int> _award in _awardMap)
        {
            GameRunningData.m_pIns.AcceptReward(_award);
        }
        PopPackageLogic.m_pIns.SetAndPopGiftAwardTip(_awardMap, false);
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    /// <summary>
    /// The award of the login day: "Coin:500;Gem:2" gives 500 coins and 2 candies.
    /// </summary>
    private IDictionary<ChipType, int> getAwardMap(int _days)
    {
        DailyLogRow _row = awardLst[awardLst.Count - 1];
        for (int i = 0; i < awardLst.Count; i++)
        {
            if (awardLst[i].Day == _days)
            {
                _row = awardLst[i];
            }
        }
        IDictionary<ChipType, int> _map = new Dictionary<ChipType, int>();
        string[] _awards = _row.Award.Trim().Split(';');
        for (int i = 0; i < _awards.Length; i++)
        {
            string[] _pair = _awards[i].Split(':');
            _map.Add(_pair[0].Convert2EnumType<ChipType>(), int.Parse(_pair[1]));
        }
        return _map;
    }

    /// <summary>
    /// A row of CSV/DailyLog: the login day and its awards as "type:count" separated by ';'.
    /// </summary>
    private class DailyLogRow
    {
        public int Day;
        public string Award;
    }
}
