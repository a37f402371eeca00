using LitJson;
using UnityEngine;

/// <summary>
/// Registration: the player takes a name (the server offers random ones) before joining a PK or
/// a rank season; once registered, the panel the title named comes in.
/// </summary>
public class RegistPanel : BaseWin
{
    private static RegistPanel _pIns = null;
    public static RegistPanel m_pIns
    {
        get
        {
            // Registering the panel makes it and runs Awake, which sets _pIns.
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.REGIST_PANEL);
            }
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }

    public UILabel TitleTxt;
    public UILabel UserNameTxt;
    /// <summary>
    /// Why the last request failed; empty otherwise.
    /// </summary>
    public UILabel ErrorTxt;

    /// <summary>
    /// The icon the new account takes.
    /// </summary>
    private const string DEFAULT_ICON_ID = "1";

    /// <summary>
    /// Where registering leads.
    /// </summary>
    public PANEL_NAME NextPanel { get; private set; }

    void Awake()
    {
        m_pIns = this;
    }

    public void InitTitle(string _title, PANEL_NAME _nextPanel)
    {
        TitleTxt.SetText(_title);
        NextPanel = _nextPanel;
        ErrorTxt.SetText(string.Empty);
    }

    /// <summary>
    /// Asks the server for a random name and shows it.
    /// </summary>
    public void Invoke_RndUserName()
    {
        Singleton<ServerLogic>.Instance.GetRandomName(_reply =>
        {
            UserNameTxt.SetText(JsonMapper.ToObject(_reply.Split('|')[1])["name"].ToString());
        }, _error =>
        {
            ErrorTxt.SetText(_error);
        });
    }

    /// <summary>
    /// Registers the shown name; the account is kept by UserAccount and the next panel comes in.
    /// </summary>
    public void Invoke_Regist()
    {
        Singleton<ServerLogic>.Instance.Regist(UserNameTxt.text, DEFAULT_ICON_ID, _reply =>
        {
            UILogic.m_pIns.BringIn(NextPanel);
            // The championship list shows the season as the menu's entry shows it.
            if (NextPanel == PANEL_NAME.RANKLST_PANEL)
            {
                RankPanel.m_pIns.PreSet();
                RankPanel.m_pIns.Invoke_ShowCurRankLst();
            }
        }, _error =>
        {
            ErrorTxt.SetText(_error);
        });
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BringLastPanelIn()
    {
        UILogic.m_pIns.BringLastPanelIn();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
