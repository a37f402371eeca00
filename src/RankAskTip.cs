using UnityEngine;

/// <summary>
/// "Enter the rank list?" question on the finish panel; both answers go back to the panel, which
/// closes this tip.
/// </summary>
public class RankAskTip : MonoBehaviour
{
    private FinishPanelLogic finishPanelLogic;

    public void Init(FinishPanelLogic _finishPanelLogic)
    {
        finishPanelLogic = _finishPanelLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_EnterRankYes()
    {
        finishPanelLogic.Inovke_EnterRankYes();
    }

    public void Invoke_EnterRankNo()
    {
        finishPanelLogic.Invoke_EnterRankNo();
    }
}
