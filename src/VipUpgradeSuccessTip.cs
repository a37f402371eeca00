/*
 * Runs a popup that announces a VIP level-up with the new level badge. Closing it notifies
 * PopPackageLogic and then re-enters the VIP system panel if an instance exists.
 */
using UnityEngine;

public class VipUpgradeSuccessTip : MonoBehaviour {
    private PopPackageLogic popPackageLogic;
    public UISprite UpVipLevelTag_Pic;


    public void Init(PopPackageLogic _popPackageLogic)
    {
        this.popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
    }

    public void Invoke_CloseVipUpVipLevelSuccessPanel()
    {
        this.popPackageLogic.Invoke_CloseVipUpVipLevelSuccessPanel();

        if (VipSystemPanelLogic.m_pIns != null) {
            VipSystemPanelLogic.m_pIns.OnEnter(null);
        }  
    }

    public void ShowVipUpgradeSuccess(string _spriteName)
    {
        UpVipLevelTag_Pic.spriteName = _spriteName;
        // MakePixelPerfect resizes the badge to the new sprite's native size.
        UpVipLevelTag_Pic.MakePixelPerfect();
        this.gameObject.SetActive(true);
    }
}
