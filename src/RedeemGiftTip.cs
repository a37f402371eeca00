using UnityEngine;

/// <summary>
/// The redeem-code popup: an input for the code (CDK), emptied on every opening by PopPackageLogic.
/// </summary>
public class RedeemGiftTip : MonoBehaviour
{
    // 兑换码输入框
    public UIInput CDK;

    private PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseRedeemPanel()
    {
        popPackageLogic.Invoke_CloseRedeemPanel();
    }
}
