using UnityEngine;

/// <summary>
/// The Panda hero pack popup; buying it unlocks Panda through UnLockCharacterWin.
/// </summary>
public class PandaPackageTip : MonoBehaviour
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

    public void Invoke_BuyPandaPackage()
    {
        PayManager.m_pIns.Invoke_BuyPandaPackage();
    }

    public void Invoke_ClosePandaPackage()
    {
        popPackageLogic.ClosePandaPackage();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
