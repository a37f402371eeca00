using System;
using UnityEngine;

/// <summary>
/// The special-offer pack popup ("SpecialOffer_Package"), bought once. Opened from a revive it
/// shows that the pack revives too; an automatic pop shows the "next time" button.
/// </summary>
public class SpecialOfferPackageTip : MonoBehaviour
{
    [SerializeField] private GameObject reviveObj;
    [SerializeField] private GameObject closeBtnObj;
    [SerializeField] private GameObject nextTimeBtnObj;

    public void ShowSpecialOfferPackage(bool _forRevive, bool _autoPop)
    {
        reviveObj.SetActive(_forRevive);
        closeBtnObj.SetActive(!_autoPop);
        nextTimeBtnObj.SetActive(_autoPop);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// After the purchase: stores that the pack was bought, closes, then calls back (a revive
    /// continues the run).
    /// </summary>
    public void GetSpecialOfferPackage(Action _callBack)
    {
        PopPackageLogic.m_pIns.haveBuySpecialOfferPackage = 1;
        LocalInfoLogic.m_pIns.SetInt("HaveBuySpecialOfferPackage", 1);
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("GetProp");
        if (_callBack != null)
        {
            _callBack();
        }
    }

    public void Invoke_BuySpecialOfferPackage()
    {
        PayManager.m_pIns.Invoke_BuySpecialOfferPackage();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_CloseSpecialOfferPackage()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
