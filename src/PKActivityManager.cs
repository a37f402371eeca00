/*
 * Holds the upcoming PK season read from server JSON and checks it against the server clock; a
 * null or empty payload clears it, so IsActive returns false.
 */
using UnityEngine;
using MyTools;
using LitJson;
using System;

public class PKActivityManager
{
    private PKActivityManager() { }
    /// <summary>
    /// 近期将要过期的赛季开始、结束时间
    /// </summary>
    public SeasonInfo CurSeasonInfo { get; private set; }

    public void Init(JsonData _json)
    {
        if (_json == null || _json.Equals(string.Empty))
        {
            CurSeasonInfo = null;
        }
        else
        {
            CurSeasonInfo = new SeasonInfo(_json);
        }
    }

    public bool IsActive()
    {
        return CurSeasonInfo == null ? false : CurSeasonInfo.IsActive(Singleton<ServerTimeManager>.Instance.CurTime);
    }
}
