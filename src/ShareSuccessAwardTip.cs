using UnityEngine;

/// <summary>
/// "Shared: here is today's candy" popup on the finish panel.
/// </summary>
public class ShareSuccessAwardTip : MonoBehaviour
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

    public void Invoke_CloseShareAwardPanel()
    {
        finishPanelLogic.Invoke_CloseShareAwardPanel();
    }
}
