/*
 * Shows one day of the month pack. ConfigCurMonthPackage fills the labels; for example,
 * _hadGetDays 3 gives "第3天". Both buttons forward to the PopPackageLogic that Init stores, so Init
 * must run first.
 */
using UnityEngine;

/// <summary>
/// The month (seven-day) pack's daily popup: which day is claimed and what the remaining days
/// still hold.
/// </summary>
public class MonthPackageTodayTip : MonoBehaviour
{
    [SerializeField] private UILabel curDayTxt;
    [SerializeField] private UILabel remainderDaysTxt;
    [SerializeField] private UILabel remainderCandysTxt;
    [SerializeField] private UILabel remainderCoinsTxt;

    private PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        // Show does not refresh the labels; without a call to ConfigCurMonthPackage they keep
        // their last values.
        gameObject.SetActive(_state);
    }

    public void ConfigCurMonthPackage(int _hadGetDays, int _remainderDays, int _remainderCandys, int _remainderCoins)
    {
        curDayTxt.SetText("第" + _hadGetDays + "天");
        remainderDaysTxt.SetText(_remainderDays);
        remainderCandysTxt.SetText(_remainderCandys);
        remainderCoinsTxt.SetText(_remainderCoins);
    }

    // 领取今天的奖励
    public void Invoke_CloseMonthPackageToday()
    {
        // Hides nothing itself; the popup stays visible unless the forwarded call hides it.
        popPackageLogic.Invoke_CloseMonthPackageToday();
    }

    public void Invoke_BuyMonthPackage()
    {
        popPackageLogic.Invoke_BuyMonthPackageBtn();
    }
}
