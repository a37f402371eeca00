using UnityEngine;

/// <summary>
/// The iron-face hero pack popup, offered while that hero is not owned. An automatic pop shows the
/// "next time" button, one opened by hand the close button.
/// </summary>
public class IronFacePackageTip : MonoBehaviour
{
    [SerializeField] private GameObject closeBtnObj;
    [SerializeField] private GameObject nextTimeBtnObj;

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
        closeBtnObj.SetActive(!_autoPop);
        nextTimeBtnObj.SetActive(_autoPop);
        gameObject.SetActive(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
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
