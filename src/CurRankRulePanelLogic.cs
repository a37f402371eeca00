using UnityEngine;

/// <summary>
/// The rules of the current rank season: the season's name over the rule list (a
/// RankRuleViewManager on the panel).
/// </summary>
public class CurRankRulePanelLogic : BaseWin
{
    private static CurRankRulePanelLogic _pIns = null;
    public static CurRankRulePanelLogic m_pIns
    {
        get
        {
            // Registering the panel makes it and runs Awake, which sets _pIns.
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.CURRANKRULE_PANEL);
            }
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }

    public UILabel SeasonNameTxt;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// The list starts from its top again, under the current season's name.
    /// </summary>
    public void RefreshShow()
    {
        RankSeasonInfo _season = Singleton<ClientRankLogic>.Instance.CurRankSeasonInfo;
        SeasonNameTxt.SetText(_season != null ? _season.RankName : string.Empty);
        GetComponentInChildren<RankRuleViewManager>().RefreshShow();
    }

    public void Invoke_BringLastPanelIn()
    {
        UILogic.m_pIns.BringLastPanelIn();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
