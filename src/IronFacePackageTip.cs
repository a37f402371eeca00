using UnityEngine;

/// <summary>
/// The iron-face hero pack popup, offered while that hero is not owned.
/// </summary>
public class IronFacePackageTip : HeroPackageTip
{
    private PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    /// <summary>
    /// Returns whether the pack was shown: false once IronFaceMan is owned.
    /// </summary>
    public bool ShowIconFacePackage(bool _autoPop)
    {
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.IronFaceMan].RoleRunningInfoObj.HeroState == HERO_STATE.ACTIVE)
        {
            return false;
        }
        Show(true, _autoPop);
        return true;
    }

    public void Invoke_BuyIronFacePackage()
    {
        PayManager.m_pIns.Invoke_BuyIronMan();
    }

    public void Invoke_CloseIconFacePackage()
    {
        popPackageLogic.Invoke_CloseIconFacePackage();
    }
}
