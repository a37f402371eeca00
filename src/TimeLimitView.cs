using System;
using UnityEngine;

/// <summary>
/// Scene script showing the timed activity's countdown.
/// </summary>
public class TimeLimitView : MonoBehaviour
{
    public static TimeLimitView instance = null;

    public GameObject activityCountDownRoot;
    public UILabel activityCountDownTxt;
    /// <summary>
    /// Shown while the activity's rates apply.
    /// </summary>
    public GameObject activityAwardedObj;
    /// <summary>
    /// The button of the limited iron-face package offer.
    /// </summary>
    public GameObject IconFacePackageBtn_Obj;

    /// <summary>
    /// The activity's intro may be opened: true while its countdown shows.
    /// </summary>
    public bool AllowEnter
    {
        get { return activityCountDownRoot.activeSelf; }
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The time left until the activity starts or ends, as "hh:mm:ss".
    /// </summary>
    public void DisPlayActivityCountDown(TimeSpan _countDown, bool _awarded)
    {
        activityCountDownRoot.SetActive(true);
        activityCountDownTxt.SetText(_countDown.GetTimeStr(3, false));
        activityAwardedObj.SetActive(_awarded);
    }

    public void ActivityOver()
    {
        activityCountDownRoot.SetActive(false);
    }
}
