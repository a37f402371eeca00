/*
 * Each time it is shown, fills the season name and a "MM月dd日-MM月dd日" range from ClientRankLogic's
 * current season; closing hides it with the button sound.
 */
using UnityEngine;

/// <summary>
/// "A new championship season has started" popup: the season's name and dates.
/// </summary>
public class NewRankOpenTip : MonoBehaviour
{
    [SerializeField] private UILabel seasonNameTxt;
    [SerializeField] private UILabel seasonTimeTxt;

    public void Show(bool _state)
    {
        if (_state)
        {
            // Read on every show, so each opening reflects the season that is current at that
            // moment.
            RankSeasonInfo _season = Singleton<ClientRankLogic>.Instance.CurRankSeasonInfo;
            seasonNameTxt.SetText(_season.RankName);
            seasonTimeTxt.SetText(_season.StartTime.ToString("MM月dd日") + "-" + _season.EndTime.ToString("MM月dd日"));
        }
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseNewRankOpenTip()
    {
        Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
