/*
 * Holds one leaderboard entry. Init(JsonData) fills the rank, identity, score, time and icon from
 * server JSON and skips entries that have no rank. FillValue adds the role, level and outfit plus
 * last-season score and rank, using -1 for both when there is no previous season. IsMaxLevel and
 * IsSelf are worked out on each read, and Clone copies every field, including the base ID.
 */
using System;
using LitJson;
using Object = UnityEngine.Object;

public class RankItem : Item
{
    /// <summary>
    /// Comes from season_id in Init when that key is present, or is stamped on the whole list by
    /// RankItemManager.FillSeasonID.
    /// </summary>
    public int CurSeasonID;

    public string UID;

    public string UName;

    public string ChannelID;

    public int CurScore;

    public int CurRank;

    public DateTime PeriodTime;

    public string IconName;

    public int RoleType;

    public int RoleLevel;

    /// <summary>
    /// Outfit index as text; "1" is the default outfit, and other values n map to flag 1 &lt;&lt;
    /// (n - 1) on the detail panel.
    /// </summary>
    public string DecorateInfo;

    public int LastSeasonScore;

    /// <summary>
    /// -1, together with LastSeasonScore, when the JSON has no previous-season score.
    /// </summary>
    public int LastSeasonRank;

    #region equal interface
    public bool IsMaxLevel
    {
        get
        {
            return RoleLevel == RolePropertyManager.m_pIns.GetMaxRoleLevel(RoleType);
        }
    }

    public bool IsSelf
    {
        get
        {
            return UID.Equals(UserAccount.Instance.UID);
        }
    }
    #endregion

    #region transform-inner invoke
    public override void Init(JsonData _json)
    {
        bool _have = ExMethod.ContainsKey(_json, @"rank");

        // A missing, null or empty rank makes Init return early, so every field keeps its earlier
        // value.
        if (!_have || _json[@"rank"] == null || _json[@"rank"].Equals(string.Empty))
        { 
            return;
        }

        // ID is kept equal to the rank, so the base Item's ID is the leaderboard position.
        ID = CurRank = int.Parse(_json[@"rank"].ToString());
        UID = _json[@"u_id"].ToString();
        UName = _json[@"name"].ToString();
        ChannelID = _json[@"channel"].ToString();
        CurScore = int.Parse(_json[@"score"].ToString());
        PeriodTime = DateTime.Parse(_json[@"time"].ToString());
        IconName = _json[@"icon"].ToString();

        // season_id is optional; when it is absent or empty, CurSeasonID is left unchanged.
        if (ExMethod.ContainsKey(_json, @"season_id") && !string.IsNullOrEmpty(_json[@"season_id"].ToString()))
        {
            CurSeasonID = int.Parse(_json["season_id"].ToString());
        }
    }
    #endregion

    #region top-level calling fill fixed rear obj
    public virtual void FillValue(JsonData _json)
    {
        RoleType = int.Parse(_json[@"role"].ToString());
        RoleLevel = int.Parse(_json[@"lv"].ToString());
        DecorateInfo = _json[@"equip"].ToString();

        // pre_rank is read only when pre_score is present and non-empty. Without it, both
        // last-season fields become -1, which the panels treat as no previous season.
        if (!ExMethod.ContainsKey(_json, @"pre_score") || _json[@"pre_score"] == null || _json[@"pre_score"].Equals(string.Empty))
        {
            LastSeasonScore = LastSeasonRank = -1;
        }
        else
        {
            LastSeasonScore = int.Parse(_json[@"pre_score"].ToString());
            LastSeasonRank = int.Parse(_json[@"pre_rank"].ToString());
        }
    }
    #endregion

    public override string ToString()
    {
        return CurSeasonID + "\t" + UID + "\t" + UName + "\t" + ChannelID + "\t" + CurScore + "\t" + PeriodTime + "\t" + IconName + "\t" + RoleType + "\t" + RoleLevel + "\t" + DecorateInfo + "\t" + LastSeasonScore + "\t" + LastSeasonRank;
    }

    /// <summary>
    /// Also sets ID from CurRank, matching Init.
    /// </summary>
    public void Clone(RankItem _item)
    {
        CurSeasonID = _item.CurSeasonID;
        ID = CurRank = _item.CurRank;
        UID = _item.UID;
        UName = _item.UName;
        ChannelID = _item.ChannelID;
        CurScore = _item.CurScore;
        PeriodTime = _item.PeriodTime;
        IconName = _item.IconName;
        RoleType = _item.RoleType;
        RoleLevel = _item.RoleLevel;
        DecorateInfo = _item.DecorateInfo;
        LastSeasonScore = _item.LastSeasonScore;
        LastSeasonRank = _item.LastSeasonRank;
    }
}
