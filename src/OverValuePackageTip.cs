/// <summary>
/// The over-value gift pack popup (real money).
/// </summary>
public class OverValuePackageTip : GiftPackageTip
{
    public void Invoke_BuyOverValuePackage()
    {
        popPackageLogic.Invoke_BuyOverValuePackageBtn();
    }

    public void Invoke_CloseOverValuePackage()
    {
        popPackageLogic.Invoke_CloseOverValuePackage();
    }
}
