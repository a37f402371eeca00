using UnityEngine;

/// <summary>
/// The Mr Right (BHFather) hero pack popup. An automatic pop shows the "next time" button, one
/// opened by hand the close button.
/// </summary>
public class MrRightPackageTip : MonoBehaviour
{
    [SerializeField] private GameObject closeBtnObj;
    [SerializeField] private GameObject nextTimeBtnObj;

    public void Show(bool _state, bool _autoPop)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            closeBtnObj.SetActive(!_autoPop);
            nextTimeBtnObj.SetActive(_autoPop);
            SoundController.m_pIns.PlaySoundByName("LevelUp");
        }
    }

    public void Invoke_BuyMrRightPackage()
    {
        PayManager.m_pIns.Invoke_BuyMrRightPackage();
    }

    public void Invoke_CloseMrRightPackage()
    {
        Show(false, false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
