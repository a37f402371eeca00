using UnityEngine;

/// <summary>
/// The free gift pack popup, with a claimed and an unclaimed part.
/// </summary>
public class FreePackageTip : MonoBehaviour
{
    // 已经领取状态
    [SerializeField] private GameObject packageGetObj;
    // 未领取状态
    [SerializeField] private GameObject packageNotGetObj;

    private PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void ShowPackageGet(bool _state)
    {
        packageGetObj.SetActive(_state);
        packageNotGetObj.SetActive(!_state);
    }

    /// <summary>
    /// After the pack is got: shown again with the parts set as for the over-value pack.
    /// </summary>
    public void GetFreePackage()
    {
        ShowPackageGet(false);
        Show(true);
    }

    public void Invoke_BuyFreePackage()
    {
        PayManager.m_pIns.Invoke_BuyFreePackage();
    }

    public void Invoke_CloseFreePackage()
    {
        popPackageLogic.Invoke_CloseFreePackage();
    }
}
