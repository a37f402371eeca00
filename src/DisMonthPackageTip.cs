using UnityEngine;

/// <summary>
/// The discounted month pack's daily popup; PopPackageLogic plays its scale tween (MonthTween).
/// </summary>
public class DisMonthPackageTip : MonoBehaviour
{
    [SerializeField] private TweenScale monthTween;

    public TweenScale GetMonthTween()
    {
        return monthTween;
    }

    public void Invoke_CloseDisMonth()
    {
        gameObject.SetActive(false);
        PopPackageLogic.m_pIns.Invoke_CloseDisMonth();
    }
}
