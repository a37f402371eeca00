/*
 * Runs a popup with two faces for one purchase. Show opens it on the pre-purchase view, plays a
 * sound and starts the remaining-count countdown. Buying hides the popup and gives
 * successPurchasePop to PayManager as the callback, which reopens it on the post-purchase view.
 */
using UnityEngine;

public class SummerPackageTip : MonoBehaviour {    
    #region
    // 剩余数量
    [SerializeField]
    private UILabel lastNumber;
    //未申请界面
    [SerializeField]
    private GameObject prePurchaseObj;
    // 已领取界面
    [SerializeField]
    private GameObject proPurchaseObj;
    #endregion

    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
        if(_state)
        {
            prePurchaseObj.SetActive(true);
            proPurchaseObj.SetActive(false);
            SoundController.m_pIns.PlaySoundByName("LevelUp");
            SummerTimeLimit.m_pIns.SetPackageNumCountDown(); // 数量倒计时
        }
    }
    // 购买大礼包
    public void Invoke_BuySummerPackage()
    {
        this.gameObject.SetActive(false);
        // The popup is hidden first. successPurchasePop makes it visible again only if PayManager
        // calls it back.
        PayManager.m_pIns.Invoke_BuySummerPackage(successPurchasePop);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    // 取消按钮
    public void Invoke_NextTimes()
    {
        this.gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    // 购买成功弹窗
    private void successPurchasePop()
    {
        this.gameObject.SetActive(true);
        prePurchaseObj.SetActive(false);
        proPurchaseObj.SetActive(true);
    }
    // 更新券礼包剩余数量
    public void UpdatePackageNumber(string _numStr)
    {
        // The count arrives as text that is already formatted, so nothing is parsed here.
        lastNumber.SetText(_numStr);
    }
    // 关闭弹窗回调
    public void Invoke_CloseSummerPackage()
    {
        this.gameObject.SetActive(false);
    }
}
