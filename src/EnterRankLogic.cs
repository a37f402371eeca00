/// <summary>
/// Opens the championship rank list over _lastPanel, which Return leads back to.
/// </summary>
public class EnterRankLogic : IRank
{
    /// <summary>
    /// _resetHistory is set when coming back from a run or another panel in between: the panels
    /// passed on the way are dropped, so that Return goes straight to _lastPanel.
    /// </summary>
    public void EnterRankLstPanel(PANEL_NAME _lastPanel, bool _resetHistory)
    {
        if (_resetHistory)
        {
            UILogic.m_pIns.ResetPanelHistory();
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.RANKLST_PANEL);
        UILogic.m_pIns.PushPanel(_lastPanel);

        // The list shows the current season; without one (or without the server clock) the panel
        // keeps its empty view.
        RankPanel.m_pIns.PreSet();
        RankPanel.m_pIns.Invoke_ShowCurRankLst();

        // Back from a championship run (the finish panel's only way on): the run is over and its
        // score goes to the list now shown, which tells of the rank change.
        if (_resetHistory && Singleton<GameModeControl>.Instance.IsInRankMode())
        {
            Singleton<PrixLogic>.Instance.GameFinish_Rank();
            Singleton<ClientRankLogic>.Instance.UpdateServerRankInfo(RoleRunLogic.m_pIns.CurStatisticsInfo.Score);
        }
    }
}
