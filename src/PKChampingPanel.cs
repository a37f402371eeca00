using UnityEngine;

/// <summary>
/// The PK champion panel: the room's cup and the first-place award won.
/// </summary>
public class PKChampingPanel : BaseWin
{
    private static PKChampingPanel _pIns = null;
    public static PKChampingPanel m_pIns
    {
        get
        {
            // Registering the panel makes it and runs Awake, which sets _pIns.
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.PKCHAMPIONPANEL);
            }
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }

    public UISprite ChampionIcon;
    /// <summary>
    /// The award, "name x count" entries.
    /// </summary>
    public UILabel AwardTxt;

    void Awake()
    {
        m_pIns = this;
    }

    public void InitShow()
    {
        int _model = PKLogic.m_pIns.PKProgressInfoObj.CurModelID;
        ChampionIcon.spriteName = IconTool.GetChampionIconName(_model, string.Empty);
        string[] _awards = PKLogic.m_pIns.CorrectAward(PKLogic.m_pIns.GetAward(_model, 1));
        string _text = string.Empty;
        for (int i = 0; i < _awards.Length; i++)
        {
            string[] _pair = _awards[i].Split(':');
            if (_pair.Length == 2)
            {
                _text += (_text.Length > 0 ? "  " : string.Empty) + _pair[0].Convert2EnumType<ChipType>().GetDesc() + "x" + _pair[1];
            }
        }
        AwardTxt.SetText(_text);
        SoundController.m_pIns.PlaySoundByName("Effext_Win");
    }

    public void Invoke_BringLastPanelIn()
    {
        UILogic.m_pIns.BringLastPanelIn();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
