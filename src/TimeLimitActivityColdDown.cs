using UnityEngine;

/// <summary>
/// Countdown of the limited-time iron-face (face icon) package offer. Scene script, instance set
/// in Awake.
/// </summary>
public class TimeLimitActivityColdDown : MonoBehaviour
{
    public static TimeLimitActivityColdDown instance = null;

    /// <summary>
    /// The offer is over: its package has been got.
    /// </summary>
    public bool m_bIsCountDownOver = false;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Reads again whether the package was got (stored as IconFaceHasBuy); once it was, the offer
    /// is over.
    /// </summary>
    public void RefreshFaceIconGetNum()
    {
        if (LocalInfoLogic.m_pIns.GetInt("IconFaceHasBuy", 0) == 1)
        {
            m_bIsCountDownOver = true;
        }
    }
}
