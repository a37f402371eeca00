using System;
using UnityEngine;

/// <summary>
/// Scene script for the summer pack's limits, from the server clock: while the pack's button is
/// shown, the time left until the end of the server day; and, while its tip is open, the packs
/// left today, which fall by one every few minutes through the day.
/// </summary>
public class SummerTimeLimit : MonoBehaviour
{
    public static SummerTimeLimit m_pIns = null;

    /// <summary>
    /// Packs on offer at the start of a day, and the minutes after which one fewer is left.
    /// </summary>
    private const int PACKAGE_NUM_PER_DAY = 500;
    private const int MINUTES_PER_PACKAGE = 3;
    private const int PACKAGE_NUM_MIN = 10;

    public UILabel CountDownTxt;

    public bool SummerPackageHasBuy;

    private bool isCountDown = false;
    private bool isPackageNumCountDown = false;
    private int shownPackageNum = -1;

    void Awake()
    {
        m_pIns = this;
        SummerPackageHasBuy = LocalInfoLogic.m_pIns.GetInt("SummerPackageHasBuy", 0) == 1;
    }

    public void StartCountDown()
    {
        isCountDown = true;
        refreshCountDown();
    }

    public void StopCountDown()
    {
        isCountDown = false;
        isPackageNumCountDown = false;
        ExMethod.SetText(CountDownTxt, string.Empty);
    }

    /// <summary>
    /// Shows the packs left on the summer pack tip and keeps it counting down.
    /// </summary>
    public void SetPackageNumCountDown()
    {
        isPackageNumCountDown = true;
        shownPackageNum = -1;
        refreshPackageNum();
    }

    void Update()
    {
        if (isCountDown)
        {
            refreshCountDown();
        }
        if (isPackageNumCountDown)
        {
            refreshPackageNum();
        }
    }

    /// <summary>
    /// Without the server clock the time left is not known and the label is blank.
    /// </summary>
    private void refreshCountDown()
    {
        if (!Singleton<ServerTimeManager>.Instance.TickEnable)
        {
            ExMethod.SetText(CountDownTxt, string.Empty);
            return;
        }
        DateTime _now = Singleton<ServerTimeManager>.Instance.CurTime;
        ExMethod.SetText(CountDownTxt, _now.Date.AddDays(1).Subtract(_now).GetTimeStr(3, false));
    }

    /// <summary>
    /// Example: at 01:30 server time, 90 minutes into the day, 500 - 30 = 470 packs are left.
    /// Without the server clock the day's full number shows.
    /// </summary>
    private void refreshPackageNum()
    {
        int _packageNum = PACKAGE_NUM_PER_DAY;
        if (Singleton<ServerTimeManager>.Instance.TickEnable)
        {
            int _minutes = (int)Singleton<ServerTimeManager>.Instance.CurTime.TimeOfDay.TotalMinutes;
            _packageNum = Mathf.Max(PACKAGE_NUM_MIN, PACKAGE_NUM_PER_DAY - _minutes / MINUTES_PER_PACKAGE);
        }
        if (_packageNum != shownPackageNum)
        {
            shownPackageNum = _packageNum;
            PopPackageLogic.m_pIns.UpdatePackageNumber(_packageNum.ToString());
        }
    }
}
