using UnityEngine;

/// <summary>
/// A gift pack popup, with a claimed and an unclaimed part.
/// </summary>
public abstract class GiftPackageTip : MonoBehaviour
{
    // 已经领取状态
    [SerializeField] private GameObject packageGetObj;
    // 未领取状态
    [SerializeField] private GameObject packageNotGetObj;

    protected PopPackageLogic popPackageLogic;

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
}
