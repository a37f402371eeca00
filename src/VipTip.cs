/*
 * Fills in and shows the VIP tip popup: the level badge, one buff line chosen by buff type, and,
 * for level 3, a free layout in place of the price and buy button. It then sets up the
 * VipStrategyView on the same GameObject with the current gift type, guide flag, VIP data and
 * tutorial state. The buy handler passes control to PopPackageLogic, with the strategy view's
 * HideGuidFinger as the callback. Init must supply that logic first.
 */
using UnityEngine;

public class VipTip : MonoBehaviour
{
    public UISprite VipLevelTag_Pic;
    public GameObject VipEnjoy_Obj;
    public UILabel VipBuff_Text;
    public UILabel UpgradePrice_Text;
    public GameObject BuyBtn;
    public GameObject Free_Obj;

    private PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        this.popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
    }

    public void ShowCurVipTipInfo(VipBuffType _tType, string _spriteName, int _vipLevel, Vip _vip)
    {
        this.VipLevelTag_Pic.spriteName = _spriteName;
        // The enjoy object is reset to its default position on each call, because the level 3
        // layout moves it 12 units down.
        this.VipEnjoy_Obj.transform.localPosition = new Vector3(-83.72f, -288f, 0);
        // A buff type not listed here leaves the previous buff text unchanged.
        if (_tType == VipBuffType.CoinAddition)
        {
            // Rates are multiplied by 100 for display, so a rate of 0.2 shows as +20%. The
            // bracketed hex codes are NGUI colour tags.
            this.VipBuff_Text.SetText("[cd2e09]金币[-]" + "[8004cc]" + "+" + ((_vip.UPCoinRate4Show) * 100) + "%" + "[-]");
        }
        else if (_tType == VipBuffType.AwardGift)
        {
            this.VipBuff_Text.SetText("[cd2e09]领道具大礼[-]");
        }
        else if (_tType == VipBuffType.PropExTime)
        {
            this.VipBuff_Text.SetText("[cd2e09]道具时长[-]" + "[8004cc]" + "+" + +(_vip.PropExTimeLongRate4Show) * 100 + "%" + "[-]");
        }
        else if (_tType == VipBuffType.Relive)
        {
            this.VipBuff_Text.SetText("[cd2e09]免费复活[-]" + "[8004cc]" + "+" + (_vip.ReviveFreeCount) + "次" + "[-]");
        }
        else if (_tType == VipBuffType.PkFree)
        {
            this.VipBuff_Text.SetText("[cd2e09]免费入场[-]" + "[8004cc]" + "+" + (_vip.PKFreeCount) + "次" + "[-]");
        }
        // Only level 3 switches to the free layout.
        if (_vipLevel == 3)
        {
            this.UpgradePrice_Text.gameObject.SetActive(false);
            this.BuyBtn.SetActive(false);
            this.Free_Obj.SetActive(true);
            this.VipEnjoy_Obj.transform.localPosition = new Vector3(-83.72f, -300, 0);
        }

        this.gameObject.SetActive(true);

        this.curStrategyView.InitView(Singleton<RoleGiftManager>.Instance.CurVIPGiftType, 
                                      Singleton<RoleGiftManager>.Instance.EnableVIPFingerGuid,
                                      false,
                                      Singleton<VipRunningData>.Instance,
                                      Singleton<TutorialControl>.Instance.IsTutorialEnable);
        // The finger is hidden again when the tutorial or a tutorial revive is active, in case
        // InitView showed it.
        if(Singleton<TutorialControl>.Instance.IsTutorialEnable || GameUIController.m_pIns.IsTutorialRevive) this.curStrategyView.HideGuidFinger();
    }

    /// <summary>
    /// 各地方点击进入Vip界面
    /// </summary>
    public void Invoke_ButtomVipTipBuy()
    {
        // Clicks are ignored during the tutorial or a forced revive on the main panel. The main
        // panel check allows for no instance being present.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) return;
        if (MainPanelLogic.m_pIns != null && MainPanelLogic.m_pIns.IsForceRevive) return;
        popPackageLogic.Invoke_ButtomVipTipBuy(
            this.curStrategyView.HideGuidFinger
        );
    }

    #region 策略相关
    /// <summary>
    /// Fetches the VipStrategyView from this GameObject on first use and caches it.
    /// </summary>
    protected VipStrategyView curStrategyView
    {
        get
        {
            if (null == this._curStrategyView)
            {
                this._curStrategyView = this.GetComponent<VipStrategyView>();
            }

            return this._curStrategyView;
        }
    }

    private VipStrategyView _curStrategyView;
    #endregion
}
