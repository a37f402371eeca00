/*
 * Popup for the all-hero package: Init stores the PopPackageLogic used for closing, Show toggles
 * visibility, and the buy action goes directly to PayManager.
 */
using UnityEngine;

public class AllHeroPackageTip : MonoBehaviour
{
    PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_BuyAllHeroPackage()
    {
        // Both callbacks are null, so this popup supplies no completion handling.
        PayManager.m_pIns.Invoke_BuyAllHeroPackage(null, null);
    }

    public void Invoke_CloseSuccessBuyAllHeroPop()
    {
        popPackageLogic.Invoke_CloseSuccessBuyAllHeroPop();
    }

}
