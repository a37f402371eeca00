using UnityEngine;

/// <summary>
/// The funny-rank list panel: the season's name and the player's place and count.
/// </summary>
public class FunnyRankPanel : MonoBehaviour
{
    public static FunnyRankPanel m_pIns = null;

    public UILabel themeName;
    public UILabel ownRankTxt;
    public UILabel ownScoreTxt;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Shows the current season; an unranked player's place reads "暂无".
    /// </summary>
    public void Invoke_ShowCurRankLst()
    {
        FunnyRankLogic logic = Singleton<FunnyRankLogic>.Instance;
        logic.IsCurFunnyRankLst = true;
        themeName.SetText(logic.CurRankSeasonInfo.RankName);
        ownRankTxt.SetText(logic.OwnCurRankInfo.CurRank > 0 ? logic.OwnCurRankInfo.CurRank.ToString() : "暂无");
        ownScoreTxt.SetText(logic.OwnCurRankInfo.CurScore);
    }
}
