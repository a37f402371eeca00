/*
 * Holds one ranking season's ID, start and end times and name, parsed from server JSON or copied
 * with Clone. BInRank tests whether a server time falls inside the season, and ToString gives a
 * tab-separated dump.
 */
using System;
using LitJson;

public class RankSeasonInfo
{
    public int SeasonID;

    public DateTime StartTime;

    public DateTime EndTime;

    public string RankName;

    public RankSeasonInfo(JsonData _json)
    {
        SeasonID = int.Parse(_json[@"season_id"].ToString());
        // Both times come from DateTime.Parse, so a missing or malformed key makes the constructor
        // throw.
        StartTime = DateTime.Parse(_json[@"start_time"].ToString());
        EndTime = DateTime.Parse(_json[@"end_time"].ToString());
        RankName = _json[@"name"].ToString();
    }

    public RankSeasonInfo()
    {
    }

    public void Clone(RankSeasonInfo _seasonInfo)
    {
        SeasonID = _seasonInfo.SeasonID;
        StartTime = _seasonInfo.StartTime;
        EndTime = _seasonInfo.EndTime;
        RankName = _seasonInfo.RankName;
    }

    public bool BInRank(DateTime _curServerTime)
    {
        // The window is half-open: StartTime counts as inside, while a time equal to EndTime is
        // already outside.
        return _curServerTime.CompareTo(EndTime) < 0 && _curServerTime.CompareTo(StartTime) >= 0;
    }

    public override string ToString()
    {
        return SeasonID + "\t" + StartTime.ToString() + "\t" + EndTime.ToString() + "\t" + RankName;
    }
}
