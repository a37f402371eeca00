/// <summary>
/// Opens the funny-rank list.
/// </summary>
public interface IFunnyRank
{
    void EnterFunnyRankLstPanel(PANEL_NAME _lastPanel, bool _resetHistory);
}
