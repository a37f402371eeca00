using UnityEngine;

/// <summary>
/// The share popup after a run: the hero, the score, the player's share code and the record marks,
/// with a button for each share channel. Parent-child runs set no record, so no mark shows.
/// </summary>
public class HighScoreShareTip : MonoBehaviour
{
    [SerializeField] private UISprite roleIcon;
    [SerializeField] private UILabel scoreTxt;
    [SerializeField] private UILabel shareCodeTxt;
    // 历史最高分
    [SerializeField] private GameObject newRecordObj;
    // 今日最高分
    [SerializeField] private GameObject todayBestObj;

    public void ShareHighScorePanelShow(int _hero, int _score, string _shareCode, bool _isQinZi, bool _newRecord, bool _todayBest)
    {
        roleIcon.spriteName = IconTool.GetRoleIconName(_hero, string.Empty);
        scoreTxt.SetText(_score);
        shareCodeTxt.SetText(_shareCode);
        // A new all-time record outranks today's best.
        newRecordObj.SetActive(!_isQinZi && _newRecord);
        todayBestObj.SetActive(!_isQinZi && !_newRecord && _todayBest);
        gameObject.SetActive(true);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Invoke_CloseShare()
    {
        Hide();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    // 各分享渠道：结果由FinishPanelLogic.OnSharedCallback收到
    public void Invoke_ShareWeixin()
    {
        GameUIController.m_pIns._invoke_ShareWEIXIN();
    }

    public void Invoke_ShareWeixinCircle()
    {
        GameUIController.m_pIns._invoke_ShareWEIXIN_CIRCLE();
    }

    public void Invoke_ShareQZone()
    {
        GameUIController.m_pIns._invoke_ShareQZONE();
    }

    public void Invoke_ShareTencentWeibo()
    {
        GameUIController.m_pIns._invoke_ShareTENCENT_WEIBO();
    }

    public void Invoke_ShareSina()
    {
        GameUIController.m_pIns._invoke_ShareSINA();
    }
}
