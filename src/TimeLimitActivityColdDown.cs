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

    /// <summary>
    /// The offer's countdown runs (set once the player enters a mode from the main menu).
    /// </summary>
    public bool m_bIsStart = false;

    /// <summary>
    /// How long the offer lasts, and how the packages left fall once its tip was opened: one less
    /// every PACKAGE_NUM_DOWN_INTERVAL seconds from PACKAGE_NUM.
    /// </summary>
    private const float OFFER_SECONDS = 7200f;
    private const int PACKAGE_NUM = 50;
    private const float PACKAGE_NUM_DOWN_INTERVAL = 10f;

    /// <summary>
    /// The packages left, shown on the offer.
    /// </summary>
    public UILabel packageNumTxt;

    private float leftSeconds;

    void Awake()
    {
        instance = this;
        leftSeconds = LocalInfoLogic.m_pIns.GetInt("IconFaceLeftSeconds", (int)OFFER_SECONDS);
    }

    /// <summary>
    /// While started, the time left falls (kept in whole seconds); at 0 the offer is over and its
    /// button goes.
    /// </summary>
    void Update()
    {
        if (!m_bIsStart || m_bIsCountDownOver)
        {
            return;
        }
        int _stored = Mathf.CeilToInt(leftSeconds);
        leftSeconds -= Time.deltaTime;
        if (Mathf.CeilToInt(leftSeconds) != _stored)
        {
            LocalInfoLogic.m_pIns.SetInt("IconFaceLeftSeconds", Mathf.Max(0, Mathf.CeilToInt(leftSeconds)));
        }
        if (leftSeconds <= 0f)
        {
            endOffer();
        }
    }

    /// <summary>
    /// The offer's tip was opened: the packages left start falling, from the stored count.
    /// </summary>
    public void StartPackageNumDown()
    {
        packageNumTxt.SetText(LocalInfoLogic.m_pIns.GetInt("IconFacePackageNum", PACKAGE_NUM));
        if (!IsInvoking("packageNumDown"))
        {
            InvokeRepeating("packageNumDown", PACKAGE_NUM_DOWN_INTERVAL, PACKAGE_NUM_DOWN_INTERVAL);
        }
    }

    private void packageNumDown()
    {
        int _num = LocalInfoLogic.m_pIns.GetInt("IconFacePackageNum", PACKAGE_NUM) - 1;
        LocalInfoLogic.m_pIns.SetInt("IconFacePackageNum", Mathf.Max(0, _num));
        packageNumTxt.SetText(Mathf.Max(0, _num));
        if (_num <= 0)
        {
            endOffer();
        }
    }

    private void endOffer()
    {
        m_bIsCountDownOver = true;
        CancelInvoke("packageNumDown");
        TimeLimitView.instance.IconFacePackageBtn_Obj.SetActive(false);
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
