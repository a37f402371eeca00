/// <summary>
/// Opens the funny-rank list over _lastPanel, which Return leads back to.
/// </summary>
public class EnterFunnyRankLogic : IFunnyRank
{
    /// <summary>
    /// _resetHistory is set when coming back from a run or the quiz: the panels passed on the way
    /// are dropped, so that Return goes straight to _lastPanel. The finish panel's rank button
    /// leads here again while IsFromFunnyRankPanel is set.
    /// </summary>
    public void EnterFunnyRankLstPanel(PANEL_NAME _lastPanel, bool _resetHistory)
    {
        Singleton<FunnyRankLogic>.Instance.IsFromFunnyRankPanel = true;

        if (_resetHistory)
        {
            UILogic.m_pIns.ResetPanelHistory();
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.FUNNYRANKLST_PANEL);
        UILogic.m_pIns.PushPanel(_lastPanel);

        // Only a season that has been read can be shown.
        if (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo != null)
        {
            FunnyRankPanel.m_pIns.Invoke_ShowCurRankLst();
        }
    }
}
