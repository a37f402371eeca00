/*
 * Checks the real-money packs in the powerups and pay panels. Each button must request its own
 * PayType from PGIAPManager, and when the store answers unpaid nothing the player holds changes
 * and the failure tip opens. With AnswerPaidForTest set, a gem pack pays double the first time,
 * and the value pack grants gems, coins and items that outlast a restart.
 */
using System.Linq;
using GameLogicNew.ItemLogic;
using GameLogicNew.RoleLogicNew;
using Xunit;

public class PackTests : GameTest
{
    static int Gems => GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
    static int Coins => GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue;

    // What the player holds: currencies, item stock and heroes.
    static string Holdings() => Gems + "/" + Coins + "/"
        + string.Join(",", ItemClassManager.m_pIns.ItemRunningObj.ItemCountMap.Values) + "/"
        + string.Join(",", GameRunningData.m_pIns.LoadedHeroInfoMap.Values.Select(h => h.RoleRunningInfoObj.HeroState));

    [Fact]
    public void EveryRealMoneyPackGoesToTheStoreWhichAnswersUnpaid()
    {
        FinishTutorial();
        Play("call InitPanelLogic.Invoke_EnterEndlessMode\nframes 5\ncall CharacterPanelLogic.Invoke_Powerups\nframes 5");
        (string tap, PayType pay)[] packs =
        {
            ("PayManager.Invoke_BuySpecialOfferPackage", PayType.Item2), ("PayManager.Invoke_BuyOverValuePackage", PayType.Item3),
            ("PayManager.Invoke_BuySuperPackage", PayType.Item4), ("PayManager.Invoke_BuyMonthPackage", PayType.Item5),
            ("PayManager.Invoke_BuyCoin1", PayType.Item6), ("PayManager.Invoke_BuyCoin2", PayType.Item7),
            ("PayManager.Invoke_BuyCoin3", PayType.Item8), ("PayManager.Invoke_BuyCoin4", PayType.Item22),
            ("PayManager.Invoke_BuyCandy1", PayType.Item9), ("PayManager.Invoke_BuyCandy2", PayType.Item10),
            ("PayManager.Invoke_BuyCandy3", PayType.Item11), ("PayManager.Invoke_BuyCandy4", PayType.Item23),
            ("PayManager.Invoke_BuyIronMan", PayType.Item12), ("PayManager.Invoke_BuyAllHeroPackage", PayType.Item21),
            ("PayManager.Invoke_BuyPreferencePackage", PayType.Item30), ("PayManager.Invoke_BuySuperRevive", PayType.Item14),
            ("PayManager.Invoke_BuyGoddesPackage", PayType.Item42), ("PayManager.Invoke_BuyMrRightPackage", PayType.Item41),
            ("PayManager.Invoke_BuySummerPackage", PayType.Item40),
            ("PowerupsPanelLogic.Invoke_BuyCandy1", PayType.Item9), ("PowerupsPanelLogic.Invoke_BuyCandy2", PayType.Item10),
            ("PowerupsPanelLogic.Invoke_BuyCandy3", PayType.Item11), ("PowerupsPanelLogic.Invoke_BuyCandy4", PayType.Item23),
            ("PowerupsPanelLogic.Invoke_BuyIronFacePackage", PayType.Item12), ("PowerupsPanelLogic.Invoke_BuyGoddesPackage", PayType.Item42),
            ("PowerupsPanelLogic.Invoke_BuyMrRightPackage", PayType.Item41),
        };
        // One snapshot is taken before the loop, and every unpaid pack must leave it unchanged.
        string held = Holdings();
        foreach ((string tap, PayType pay) in packs)
        {
            // Counting the requests first lets Skip(asked).Single() demand exactly one new request
            // per tap, and that request must match the pack's pay type.
            int asked = PGIAPManager.sharedInstance.RequestedItems.Count;
            Play("call " + tap + "\nframes 1");
            Assert.Equal((int)pay, PGIAPManager.sharedInstance.RequestedItems.Skip(asked).Single());
            Assert.Equal(held, Holdings());
            // The tap name is the assertion message, so a failure names the button.
            Assert.True(PopPackageLogic.m_pIns.FailurePayTipObj.gameObject.activeSelf, tap);
            // The tip is closed before the next tap, so the next activeSelf check cannot pass on a
            // tip left open.
            Play("call FailurePayTip.Invoke_CloseFailurePay");
        }
    }

    [Fact]
    public void APaidGemPackGivesDoubleGemsTheFirstTimeAndAPaidPackItsGoods()
    {
        FinishTutorial();
        Play("call InitPanelLogic.Invoke_EnterEndlessMode\nframes 5\ncall CharacterPanelLogic.Invoke_Powerups\nframes 5");
        // Set inside try and cleared in finally, so later tests again get unpaid answers.
        PGIAPManager.AnswerPaidForTest = true;
        try
        {
            string shown = Play("call PowerupsPanelLogic.Invoke_BuyCandy1\nframes 1\nshow");
            // First purchase: the tip shows x20 but the total is 40, the doubled first-time
            // amount.
            Assert.Contains("SuccessPayTip(Clone)/numberTxt label: x20", shown);
            Assert.Contains("PowerupsPanel/TotalGemsTxt label: 40", shown);
            Play("call SuccessPayTip.Invoke_CloseSuccessBuy\ncall PowerupsPanelLogic.Invoke_BuyCandy1\nframes 1");
            // The second purchase adds only the listed 20: 40 + 20 = 60.
            Assert.Equal(60, Gems);

            Play("call PayManager.Invoke_BuyOverValuePackage\nframes 1");
            // The value pack takes gems from 60 to 75, brings coins to 8000 and adds one of each
            // item listed below.
            Assert.Equal((75, 8000), (Gems, Coins));
            foreach (int item in new[] { ItemType.IBDash, RoleLogic.IB_MORE_HP, ItemType.IBPlane })
                Assert.Equal(1, ItemClassManager.m_pIns.GetItemSurplusNumber(item));
        }
        finally
        {
            PGIAPManager.AnswerPaidForTest = false;
        }
        // The same totals are read back after Restart, so paid goods are saved.
        Restart();
        Assert.Equal((75, 8000), (Gems, Coins));
    }
}
