/// <summary>
/// Opens the championship rank list.
/// </summary>
public interface IRank
{
    void EnterRankLstPanel(PANEL_NAME _lastPanel, bool _resetHistory);
}
