using UnityEngine;

/// <summary>
/// "Redeem failed" popup for a reply that is not the server's refusal: the network failed.
/// </summary>
public class RedeemGiftNetFailedTip : MonoBehaviour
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

    public void Invoke_CloseRedeemNetFailedPanel()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
