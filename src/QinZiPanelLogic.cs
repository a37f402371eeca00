using UnityEngine;

/// <summary>
/// The parent-child mode's panel: entered from the main menu, and again before the second game.
/// Its start leads to the role choice.
/// </summary>
public class QinZiPanelLogic : BaseWin
{
    private static QinZiPanelLogic _pIns = null;
    public static QinZiPanelLogic m_pIns
    {
        get
        {
            // Registering the panel makes it and runs Awake, which sets _pIns.
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.QINZI_PANEL);
            }
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// From the main menu: the parent-child mode begins with this panel.
    /// </summary>
    public void Invoke_StartQinZi()
    {
        Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.QINZI_MODE;
        UILogic.m_pIns.BringIn(PANEL_NAME.QINZI_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// The game's role is chosen in the character panel, which starts the run.
    /// </summary>
    public void Invoke_StartGame()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.QINZI_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BringLastPanelIn()
    {
        UILogic.m_pIns.BringLastPanelIn();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
