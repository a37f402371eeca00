using UnityEngine;

/// <summary>
/// "The last championship season has ended" popup ("LastEndPop"): the season's name and the
/// player's place in it.
/// </summary>
public class RankEndTip : MonoBehaviour
{
    [SerializeField] private UILabel seasonNameTxt;
    [SerializeField] private UILabel ownRankTxt;

    public void Show(bool _state)
    {
        if (_state)
        {
            ClientRankLogic _rankLogic = Singleton<ClientRankLogic>.Instance;
            seasonNameTxt.SetText(_rankLogic.LastRankSeasonInfo.RankName);
            // A negative rank means no placement last season.
            int _last = _rankLogic.OwnLastRankInfo.CurRank;
            ownRankTxt.SetText(_last < 0 ? "未上榜" : "第" + _last + "名");
        }
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseRankEndTip()
    {
        Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
