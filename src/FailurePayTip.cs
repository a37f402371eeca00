/*
 * Show toggles the popup, and its close button hides it with the "Button" sound; Init only stores
 * the given PopPackageLogic.
 */
using UnityEngine;

/// <summary>
/// "Payment failed" popup.
/// </summary>
public class FailurePayTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseFailurePay()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
