/*
 * Builds one text line per entry of ActivityLogic.IntergrateInfoLst and puts all the lines in one
 * label, then opens the popup with the button sound.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The limited-time activity introduction: the coming activities, one a line, with their time and
/// their coin and candy rates.
/// </summary>
public class LimitActivityTip : MonoBehaviour
{
    [SerializeField] private UILabel activityLstTxt;

    public void OpenLimitActivityTip(ActivityLogic _activityLogic)
    {
        StringBuilder _lines = new StringBuilder();
        for (int i = 0; i < _activityLogic.IntergrateInfoLst.Count; i++)
        {
            IntegrateInfo _info = _activityLogic.IntergrateInfoLst[i];
            KeyValuePair<float, float> _rate = _activityLogic.GetCoinGemRatePair(_info.ActivityContent);
            // The newline goes before each line except the first, so no break trails the text.
            if (i > 0)
            {
                _lines.Append('\n');
            }
            // A line reads like "03月05日 20:00-22:00  金币x2  棒棒糖x1". The finish shows no date, so an
            // activity that ends on a later day looks as if it ends the same day.
            _lines.Append(_info.StartTime.ToString("MM月dd日 HH:mm")).Append("-").Append(_info.FinishTime.ToString("HH:mm"));
            _lines.Append("  金币x").Append(_rate.Key).Append("  棒棒糖x").Append(_rate.Value);
        }
        activityLstTxt.SetText(_lines.ToString());
        gameObject.SetActive(true);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_CloseLimitActivityTip()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
