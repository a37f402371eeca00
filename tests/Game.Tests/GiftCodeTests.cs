/*
 * Redeems gift codes through the redeem panel scripts against the test server. The tests check the
 * coins awarded, which tip is shown, and, through Server.Log, how many giftcode requests reach the
 * server.
 */
using System.Collections.Generic;
using Xunit;

public class GiftCodeTests : ServerTest
{
    static int Coins => GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue;

    /// <summary>
    /// An empty code skips the UIInput.set_value step, so confirming uses the input as it is; three
    /// frames are stepped between confirm and show.
    /// </summary>
    static string Redeem(string code) =>
        Play("call PopPackageLogic.Invoke_OpenRedeemPanel\n" + (code.Length > 0 ? "call UIInput.set_value " + code + "\n" : "")
            + "call PopPackageLogic.Invoke_ConfirmRedeemPanel\nframes 3\nshow");

    [Fact]
    public void ATypedCodeIsRedeemedAndItsAwardsShown()
    {
        int coins = Coins;
        string screen = Redeem("runner2026");
        Assert.Equal(coins + 5000, Coins);
        Assert.Contains("RedeemGiftSuccessTip(Clone)/AwardNums0 label: x5000", screen);
        Assert.Contains("RedeemGiftSuccessTip(Clone)/AwardNums1 label: x50", screen);
    }

    [Fact]
    public void AnEmptyCodeIsNotSentAndAUsedOrUnknownCodeOrNoServerIsRefused()
    {
        List<string> requests = new List<string>();
        // The callback locks the list, and each line starting with "giftcode" counts as one redeem
        // request.
        Server.Log = line => { lock (requests) requests.Add(line); };
        PopPackageLogic pop = PopPackageLogic.m_pIns;
        Redeem("");
        Assert.DoesNotContain(requests, r => r.StartsWith("giftcode"));
        Assert.True(pop.redeemGiftTipObj.gameObject.activeSelf);

        Redeem("CHIPS");
        Play("call RedeemGiftSuccessTip.Invoke_CloseRedeemSuccessPanel");
        int coins = Coins;
        foreach (string code in new[] { "CHIPS", "NOSUCHCODE" })
        {
            pop.redeemGiftFailedTipObj.Show(false);
            Redeem(code);
            Assert.True(pop.redeemGiftFailedTipObj.gameObject.activeSelf);
        }
        Assert.Equal(coins, Coins);
        // Three giftcode requests in all: CHIPS the first time, CHIPS again and NOSUCHCODE; the
        // empty code sent none.
        Assert.Equal(3, requests.FindAll(r => r.StartsWith("giftcode")).Count);
        ServerDown();
        // Once ServerDown is called the request fails, which must show the network-failure tip,
        // not the refused-code tip.
        Redeem("RUNNER2026");
        Assert.True(pop.redeemGiftNetFailedTipObj.gameObject.activeSelf);
    }
}
