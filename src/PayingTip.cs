using UnityEngine;

/// <summary>
/// The "paying" mask shown while a payment is under way; loaded without registering it among the
/// packs.
/// </summary>
public class PayingTip : MonoBehaviour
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
}
