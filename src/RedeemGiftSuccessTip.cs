using UnityEngine;

/// <summary>
/// "Redeem succeeded" popup. The awards are listed by the GiftAwardLogic on the same object, which
/// PopPackageLogic fetches with GetComponent.
/// </summary>
public class RedeemGiftSuccessTip : MonoBehaviour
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

    public void Invoke_CloseRedeemSuccessPanel()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
