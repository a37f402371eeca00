/// <summary>
/// The goddess (BHMother) hero pack popup.
/// </summary>
public class GoddesPackageTip : HeroPackageTip
{
    public void Invoke_BuyGoddesPackage()
    {
        PayManager.m_pIns.Invoke_BuyGoddesPackage();
    }

    public void Invoke_CloseGoddesPackage()
    {
        Show(false, false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
