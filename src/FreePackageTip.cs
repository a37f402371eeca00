/// <summary>
/// The free gift pack popup.
/// </summary>
public class FreePackageTip : GiftPackageTip
{
    /// <summary>
    /// After the pack is got: shown again with the parts set as for the over-value pack.
    /// </summary>
    public void GetFreePackage()
    {
        ShowPackageGet(false);
        Show(true);
    }

    public void Invoke_BuyFreePackage()
    {
        PayManager.m_pIns.Invoke_BuyFreePackage();
    }

    public void Invoke_CloseFreePackage()
    {
        popPackageLogic.Invoke_CloseFreePackage();
    }
}
