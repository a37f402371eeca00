/*
 * Forwards the yes and no buttons of the quit question to the InitPanelLogic stored by Init, which
 * must run before either button is pressed.
 */
using UnityEngine;

/// <summary>
/// "Quit the game?" question of the init panel.
/// </summary>
public class GameExitTip : MonoBehaviour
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

    public void Invoke_ExitGameTipYes()
    {
        initPanelLogic.Invoke_ExitGameTipYes();
    }

    public void Invoke_ExitGameTipNo()
    {
        initPanelLogic.Invoke_ExitGameTipNo();
    }
}
