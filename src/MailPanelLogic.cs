using LitJson;
using UnityEngine;

/// <summary>
/// The mail panel: the mails fetched when it opens, one a line with its award, and the button that
/// takes the award of the first mail not yet taken.
/// </summary>
public class MailPanelLogic : BaseWin
{
    public UILabel MailLstTxt;

    void Awake()
    {
        Singleton<MailManager>.Instance.OnMailInit += refreshShow;
    }

    void OnEnable()
    {
        refreshShow();
    }

    void refreshShow()
    {
        JsonData _mails = Singleton<MailManager>.Instance.MailLst;
        string _text = string.Empty;
        for (int i = 0; _mails != null && i < _mails.Count; i++)
        {
            _text += (i > 0 ? "\n" : string.Empty) + _mails[i]["title"] + ": " + _mails[i]["content"] + "  "
                + _mails[i]["award_type"].ToString().Convert2EnumType<ChipType>().GetDesc() + "x" + _mails[i]["award_count"]
                + (int.Parse(_mails[i]["state"].ToString()) == 0 ? string.Empty : "  已领取");
        }
        MailLstTxt.SetText(_text.Length > 0 ? _text : "暂无邮件");
    }

    /// <summary>
    /// Takes the award of the first mail not yet taken; the server's reply grants it.
    /// </summary>
    public void Invoke_AcceptMailAward()
    {
        JsonData _mails = Singleton<MailManager>.Instance.MailLst;
        for (int i = 0; _mails != null && i < _mails.Count; i++)
        {
            if (int.Parse(_mails[i]["state"].ToString()) != 0)
                continue;
            Singleton<ServerLogic>.Instance.AcceptMailAward(int.Parse(_mails[i]["mail_id"].ToString()), _reply =>
            {
                JsonData _award = JsonMapper.ToObject(_reply.Split('|')[1]);
                GameRunningData.m_pIns.AcceptReward(_award["award_type"].ToString().Convert2EnumType<ChipType>(), int.Parse(_award["award_count"].ToString()));
                SoundController.m_pIns.PlaySoundByName("GetProp");
                Singleton<MailRefreshLogic>.Instance.RefreshMail();
            }, _error => Debug.LogError("AcceptMailAward fail:\t" + _error));
            break;
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BringLastPanelIn()
    {
        UILogic.m_pIns.BringLastPanelIn();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
