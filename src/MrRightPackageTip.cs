/// <summary>
/// The Mr Right (BHFather) hero pack popup.
/// </summary>
public class MrRightPackageTip : HeroPackageTip
{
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
