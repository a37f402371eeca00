using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The funny-rank list panel: the season's name, the player's place and count, and the list; a
/// row opens that player's detail.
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

    // Also when the panel comes in after registering.
    void OnEnable()
    {
        if (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo != null)
        {
            Invoke_ShowCurRankLst();
        }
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
        FunnyRankViewManager.m_pIns.ShowMailInfo(new List<RankItem>(logic.CurRankManager.ItemLst));
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
}
