/*
 * Redirects the inherited close action to the all-hero purchase success popup close.
 */
using UnityEngine;

public class AllHeroPackageSuccessTip : RedeemGiftFailedTip {

    public override void Invoke_CloseRedeemFailedPanel()
    {
        popPackageLogic.Invoke_CloseSuccessBuyAllHeroPop();
    }
}
