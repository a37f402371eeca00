/*
 * Checks the power-up shop and pre-run items through scripted taps: tab switching, upgrades paid
 * in coins, the gem-for-coin exchange and its shortage dialogs, and a bought begin item used in
 * the next run. Gems and Coins read the live balances, so each step can be checked against the
 * prices spent, and Restart shows what is kept.
 */
using System.Linq;
using GameLogicNew.ItemLogic;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Script from the start screen to the power-ups panel, five frames per step.
    /// </summary>
    const string OpenShop = "call InitPanelLogic.Invoke_EnterEndlessMode\nframes 5\ncall CharacterPanelLogic.Invoke_Powerups\nframes 5";

    static int Gems => GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
    static int Coins => GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue;

    [Fact]
    public void ShopTabsSwitchAndAPowerUpUpgradeRaisesItsLevelAndEffectAndIsKept()
    {
        FinishTutorial();
        Play("call GameRunningData.UpdateGold 2000\n" + OpenShop);
        string[] tabs = { "PeopCard", "CoinCard", "CandyCard", "PackageCard" };
        // Tabs are tapped from last to first; each tap must show its own card as pressed.
        for (int i = tabs.Length - 1; i >= 0; i--)
            Assert.Contains("PowerupsPanel/OptionCards" + i + " sprite: UI_Down", Play("call PowerupsPanelLogic.Invoke_" + tabs[i] + "\nshow"));
        Assert.Contains("gemPayBoxView/Pack1Txt label: x20", Play("show"));

        // The first row is the magnet: 500 then 1500 coins.
        string shown = Play("call UpgradeItemInShop.Invoke_UpgradeItem\ncall UpgradeItemInShop.Invoke_UpgradeItem\nshow");
        Assert.Contains("itemInShopLst0/CurLevel label: 2", shown);
        Assert.Contains("itemInShopLst0/ItemDesc label: 吸取金币12秒", shown);
        Assert.Contains("itemInShopLst0/CurrencyValueLst1 label: 4000", shown);
        // 2000 coins less 500 and 1500 leave 0; level 2 gives a 12 s magnet and the next step
        // costs 4000.
        Assert.Contains("PowerupsPanel/TotalCoinsTxt label: 0", shown);

        // Without the coins the tap is refused and the not-enough dialog pops.
        shown = Play("call UpgradeItemInShop.Invoke_UpgradeItem\nshow");
        Assert.Contains("itemInShopLst0/CurLevel label: 2", shown);
        Assert.Contains("NeedMoreCoinCandyTip(Clone)/tipTxt label: 金币不足4000", shown);

        // The level and the empty balance survive a restart, and the run's magnet lasts the 12 s
        // the shop described.
        Restart();
        Assert.Equal(2, ItemClassManager.m_pIns.GetCurLevel(ItemType.ICPMagnet));
        Assert.Equal(0, Coins);
        StartEndlessRun();
        RoleLogic.m_pIns.AddItem(ItemType.ICPMagnet);
        Assert.Equal(12f, RoleLogic.m_pIns.MagnetTime);
    }

    [Fact]
    public void GemsBuyCoinsAndTheNotEnoughDialogOffersTheStoreOrCloses()
    {
        FinishTutorial();
        // With 40 gems and no coins, the 500-coin upgrade opens the dialog offering 10000 coins
        // for 30 gems.
        Play("call GameRunningData.UpdateGem 40\n" + OpenShop + "\ncall UpgradeItemInShop.Invoke_UpgradeItem");
        string shown = Play("show");
        Assert.Contains("tipTxt label: 金币不足500，是否用棒棒糖兑换金币", shown);
        Assert.Contains("needGemsTxt label: 30", shown);
        Assert.Contains("exchangeCoinTxt label: 10000", shown);
        // This build is not on the MM carrier (ENABLE_MM counts only for version 1.6): the plain price layout.
        Transform tip = UILogic.m_pIns.PopPackageRootTrans.Find("NeedMoreCoinCandyTip(Clone)");
        Assert.Equal((24, 40), (tip.Find("textDescRmbNumber").GetComponent<UILabel>().fontSize, tip.Find("yesBtnWord").GetComponent<UILabel>().fontSize));
        Assert.Equal(20, PowerupsPanelLogic.m_pIns.transform.Find("CandyItem0/candyItemRmb").GetComponent<UILabel>().fontSize);

        shown = Play("call NeedMoreCoinCandyTip.Invoke_GemExCoin\nframes 1\nshow");
        // 40 less 30 leaves 10 gems and adds 10000 coins; the dialog closes behind the success
        // tip.
        Assert.Equal((10, 10000), (Gems, Coins));
        Assert.Contains("ExchangeCoinSuccessTip(Clone)/coinTxt label: x10000", shown);
        Assert.DoesNotContain("NeedMoreCoinCandyTip", shown);

        // The 60-gem exchange with 10 gems: the dialog offers the 100-gem pack from the store.
        PowerupsPanelLogic.m_pIns.Invoke_CoinsExchange(PowerupsPanelLogic.m_pIns.ExchangeBtns[1]);
        Assert.Contains("NeedMoreCoinCandyTip(Clone)/tipTxt label: 棒棒糖不足60", Play("show"));
        int asked = PGIAPManager.sharedInstance.RequestedItems.Count;
        shown = Play("call NeedMoreCoinCandyTip.Invoke_GetMoreCoinCandyYES\nframes 1\nshow");
        // Yes asks the store for exactly one purchase, PayType.Item10, and changes no balance; the
        // failed-payment tip shows.
        Assert.Equal((int)PayType.Item10, PGIAPManager.sharedInstance.RequestedItems.Skip(asked).Single());
        Assert.Equal((10, 10000), (Gems, Coins));
        Assert.DoesNotContain("NeedMoreCoinCandyTip", shown);
        Assert.True(PopPackageLogic.m_pIns.FailurePayTipObj.gameObject.activeSelf);

        PowerupsPanelLogic.m_pIns.Invoke_CoinsExchange(PowerupsPanelLogic.m_pIns.ExchangeBtns[1]);
        // No closes the dialog with no further store request and no balance change.
        Assert.DoesNotContain("NeedMoreCoinCandyTip", Play("call NeedMoreCoinCandyTip.Invoke_GetMoreCoinCandyNO\nshow"));
        Assert.Equal(asked + 1, PGIAPManager.sharedInstance.RequestedItems.Count);
        Assert.Equal((10, 10000), (Gems, Coins));
    }

    [Fact]
    public void ABeginItemBoughtIsUsedInTheNextRunAndFullStockKeepsTheMoney()
    {
        FinishTutorial();
        Play("call GameRunningData.UpdateGem 20\ncall InitPanelLogic.Invoke_EnterEndlessMode\nframes 5\ncall CharacterPanelLogic.Invoke_StartGame\nframes 5");
        ItemBeginPanelLogic panel = ItemBeginPanelLogic.m_pIns;
        // None in stock: the tap buys one and marks it for the run.
        panel.IBMoreHPInShop.Invoke_UseBeginItem();
        string shown = Play("frames 1\nshow");
        Assert.Contains("IBMoreHPInShop/Badge/SurplusNumber label: 1", shown);
        Assert.Contains("ItemBeginPanel/itemDesc label: 开局生命上限加1", shown);
        Assert.Equal(18, Gems);

        Play("call ItemBeginPanelLogic.Invoke_StartGame\nframes 60");
        // The run uses it: max HP is one above the base and the stock falls back to 0.
        Assert.Equal(RoleRunLogic.BASE_MAX_HP + 1, RoleRunLogic.m_pIns.MaxHP);
        Assert.Equal(0, ItemClassManager.m_pIns.GetItemSurplusNumber(RoleLogic.IB_MORE_HP));

        // At the most the stock holds, buying one more is refused and costs nothing.
        Assert.True(ItemClassManager.m_pIns.GetItem(ItemType.IBDash, 99, false));
        panel.IBDashInShop.Invoke_BuyBeginItem();
        Assert.Equal(99, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBDash));
        Assert.Equal(18, Gems);
    }
}
