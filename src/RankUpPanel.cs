using UnityEngine;

/// <summary>
/// Shown when the player's rank rose: the place before and now, and the player passed.
/// </summary>
public class RankUpPanel : BaseWin
{
    private static RankUpPanel _pIns = null;
    public static RankUpPanel m_pIns
    {
        get
        {
            // Registering the panel makes it and runs Awake, which sets _pIns.
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.RANKUP_PANEL);
            }
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }

    public UILabel LastRankTxt;
    public UILabel CurRankTxt;
    public UILabel CurScoreTxt;
    public UILabel OtherNameTxt;
    public UILabel OtherRankTxt;
    public UISprite OtherIcon;

    void Awake()
    {
        m_pIns = this;
    }

    /// <param name="_lastRankInfo">The player's row before.</param>
    /// <param name="_curRankInfo">The player's row now.</param>
    /// <param name="_curOtherRankInfo">The player passed, as ranked now.</param>
    public void Init(RankItem _lastRankInfo, RankItem _curRankInfo, RankItem _curOtherRankInfo)
    {
        LastRankTxt.SetText(_lastRankInfo.CurRank);
        CurRankTxt.SetText(_curRankInfo.CurRank);
        CurScoreTxt.SetText(_curRankInfo.CurScore);
        OtherNameTxt.SetText(_curOtherRankInfo.UName);
        OtherRankTxt.SetText(_curOtherRankInfo.CurRank);
        OtherIcon.spriteName = _curOtherRankInfo.IconName;
    }

    public void Invoke_BringLastPanelIn()
    {
        UILogic.m_pIns.BringLastPanelIn();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
