using UnityEngine;

/// <summary>
/// "Redeem failed" popup: the server refused the code. AllHeroPackageSuccessTip reuses it with its
/// own close.
/// </summary>
public class RedeemGiftFailedTip : MonoBehaviour
{
    protected PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public virtual void Invoke_CloseRedeemFailedPanel()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
