using UnityEngine;

/// <summary>
/// Chooses between the championship and the funny rank season; the init panel enters the chosen one.
/// </summary>
public class ChooseModelTip : MonoBehaviour
{
    private InitPanelLogic initPanelLogic;

    public void Init(InitPanelLogic _initPanelLogic)
    {
        initPanelLogic = _initPanelLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_EnterRankModel()
    {
        Show(false);
        initPanelLogic.Invoke_EnterRankModel();
    }

    public void Invoke_EnterFunnyRankModel()
    {
        Show(false);
        initPanelLogic.Invoke_EnterFunnyRankModel();
    }

    public void Invoke_CloseChooseModel()
    {
        Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
