using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene script for the local rank ladder: the player's place among the rivals of RankInfo by the
/// best score. BestRank is the place reached; LastRank the place last shown on the rank panel,
/// which moves up to BestRank once the rise has been seen and its awards paid. Places are 1-based;
/// before any rise the player is last, below every rival.
/// </summary>
public class RankLogic : MonoBehaviour
{
    public static RankLogic m_pIns = null;

    void Awake()
    {
        m_pIns = this;
    }

    public int LastRank
    {
        get { return LocalInfoLogic.m_pIns.GetInt("RankLastRank", RankInfo.RankConfigLst.Count + 1); }
        set { LocalInfoLogic.m_pIns.SetInt("RankLastRank", value); }
    }

    public int BestRank
    {
        get { return LocalInfoLogic.m_pIns.GetInt("RankBestRank", RankInfo.RankConfigLst.Count + 1); }
        private set { LocalInfoLogic.m_pIns.SetInt("RankBestRank", value); }
    }

    /// <summary>
    /// The hero of the best score, shown on the player's row.
    /// </summary>
    public int BestRole
    {
        get { return LocalInfoLogic.m_pIns.GetInt("RankBestRole", HeroType.BHSon); }
        set { LocalInfoLogic.m_pIns.SetInt("RankBestRole", value); }
    }

    /// <summary>
    /// One row per rival plus the player's, made from _item under _root in ladder order; the
    /// player's row is at LastRank - 1.
    /// </summary>
    public List<RankItemInfo> GetCurItemList(Transform _root, RankItemInfo _item)
    {
        List<RankItemInfo> _itemLst = new List<RankItemInfo>();
        int _rival = 0;
        for (int i = 0; i < RankInfo.RankConfigLst.Count + 1; i++)
        {
            RankItemInfo _row = Instantiate(_item);
            _row.transform.parent = _root;
            _row.transform.localPosition = new Vector3(0, -i * RankItemInfo.ROW_SPACE, 0);
            _row.gameObject.SetActive(true);
            if (i == LastRank - 1)
            {
                _row.InitItemDec("Icon_Num" + (i + 1), IconTool.GetRoleIconName(BestRole, string.Empty), "你", GameRunningData.m_pIns.SingleStatisticsInfo.Score, false);
            }
            else
            {
                RankInfo _info = RankInfo.RankConfigLst[_rival++];
                _row.InitItemDec("Icon_Num" + (i + 1), IconTool.GetRoleIconName(_info.Role, string.Empty), _info.Name, _info.Score, true);
            }
            _itemLst.Add(_row);
        }
        return _itemLst;
    }

    /// <summary>
    /// After a run: the place of the best score, counting this run's score too (the best score is
    /// saved only later in the settlement). A rival with an equal score stays ahead. A new higher
    /// place makes the finish panel lead to the rank panel (ForceSeeRank).
    /// </summary>
    public void WhetherRankingRise()
    {
        int _score = Mathf.Max(RoleRunLogic.m_pIns.CurStatisticsInfo.Score, GameRunningData.m_pIns.SingleStatisticsInfo.Score);
        int _rank = 1;
        for (int i = 0; i < RankInfo.RankConfigLst.Count; i++)
        {
            if (RankInfo.RankConfigLst[i].Score >= _score)
            {
                _rank++;
            }
        }
        if (_rank < BestRank)
        {
            BestRank = _rank;
        }
        if (BestRank < LastRank)
        {
            GameRunningData.m_pIns.ForceSeeRank = true;
        }
    }

    /// <summary>
    /// Pays the award of every rival passed between LastRank and BestRank: going from place i to
    /// i - 1 passes the rival at index i - 2.
    /// </summary>
    public void AcceptRankRiseAward()
    {
        for (int i = LastRank; i > BestRank; i--)
        {
            RankAward _award = RankInfo.RankConfigLst[i - 2].Award;
            GameRunningData.m_pIns.UpdateGold(_award.Coin);
            GameRunningData.m_pIns.UpdateGem(_award.Gem);
            GameRunningData.m_pIns.CollectionManager.GetItem((StudyItemType)_award.ChipObj.CType, _award.ChipObj.CCount);
        }
    }
}
