using UnityEngine;

/// <summary>
/// The over-value gift pack popup (real money), with a claimed and an unclaimed part.
/// </summary>
public class OverValuePackageTip : MonoBehaviour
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

    public void Invoke_BuyOverValuePackage()
    {
        popPackageLogic.Invoke_BuyOverValuePackageBtn();
    }

    public void Invoke_CloseOverValuePackage()
    {
        popPackageLogic.Invoke_CloseOverValuePackage();
    }
}
