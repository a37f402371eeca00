using UnityEngine;

/// <summary>
/// The new-year preference pack popup with its remaining stock; once sold out the buy button gives
/// way to the sold-out mark.
/// </summary>
public class NewYearPackageTip : MonoBehaviour
{
    // 剩余数量
    [SerializeField] private UILabel packageNumTxt;
    [SerializeField] private GameObject soldOutObj;
    [SerializeField] private GameObject buyBtnObj;

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void RefreshNewYearPackageNum(bool _isOver, int _showNum)
    {
        packageNumTxt.SetText(_showNum);
        soldOutObj.SetActive(_isOver);
        buyBtnObj.SetActive(!_isOver);
    }

    public void Invoke_BuyPreferencePackage()
    {
        PayManager.m_pIns.Invoke_BuyPreferencePackage();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_CloseNewYearPackage()
    {
        Hide();
        PopPackageLogic.m_pIns.Invoke_CloseDiscountIconFacePackage();
    }
}
