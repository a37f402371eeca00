/*
 * Exercises the lantern shop, reached from the character panel, with lanterns granted through
 * AcceptReward. A one-time gift is exchanged and then hidden, a gift costing more than the
 * lanterns left is refused and opens the exchange panel, and an outfit bought with the rest stays
 * unlocked and out of the shop after a restart.
 */
using UnityEngine;
using Xunit;

public class LanternShopTests : GameTest
{
    /// <summary>
    /// Both helpers read the live maps on every use, so a value taken before an exchange can be
    /// compared with one taken after it.
    /// </summary>
    static int Lanterns => GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount;
    static int Gems => GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;

    [Fact]
    public void LanternsBuyAOneTimeGiftOnceAndAnOutfitAndTooFewAreRefused()
    {
        FinishTutorial();
        Play("call InitPanelLogic.Invoke_CharacterPanel\nframes 5\ncall GameRunningData.AcceptReward Lantern 60\n"
            + "call CharacterPanelLogic.Invoke_EnterLanternShop\nframes 5");
        LanternShopPanelLogic shop = GameObject.Find("LanternShopPanel").GetComponent<LanternShopPanelLogic>();
        GiftInLanternShop[] gifts = shop.GetComponentsInChildren<GiftInLanternShop>(true);
        int gems = Gems;
        gifts[2].Invoke_GiftExchange(); // 50 lanterns, once: 30 gems and chips
        Assert.Equal(10, Lanterns);
        Assert.Equal(gems + 30, Gems);
        string screen = Play("show");
        Assert.Contains("LanternShopPanel/LanternNumTxt label: 10", screen);
        Assert.Contains("AwardTxt label: 棒棒糖*30", screen);
        Assert.DoesNotContain("GiftInLanternShop3", screen);

        gifts[1].Invoke_GiftExchange(); // 20 lanterns: refused
        Assert.Equal(10, Lanterns);
        Assert.True(shop.ExPanelRoot.activeSelf);

        Play("call LanternShopPanelLogic.Invoke_CloseExPanel\ncall GameRunningData.AcceptReward Lantern 20\n"
            + "call LanternShopPanelLogic.Invoke_Clothes\ncall SuitItemInLanternShop.Invoke_ClothesExchange\nframes 2");
        // Trace: 60 granted, 50 for the gift leaves 10, the refused gift leaves 10, 20 more make
        // 30, and the outfit takes all 30.
        Assert.Equal(0, Lanterns);
        Assert.True(Singleton<SuitManager>.Instance.SuitIsUnlock(ChipType.PandaCloth_B));
        Restart();
        FinishTutorial();
        Play("call InitPanelLogic.Invoke_CharacterPanel\nframes 5\ncall CharacterPanelLogic.Invoke_EnterLanternShop\nframes 5");
        screen = Play("call LanternShopPanelLogic.Invoke_Clothes\nshow");
        // Neither the one-time gift nor the bought outfit comes back after a restart, so both
        // purchases are kept in the save.
        Assert.DoesNotContain("GiftInLanternShop3", screen);
        Assert.DoesNotContain("SuitItemInLanternShop4", screen);
        Assert.Contains("SuitItemInLanternShop5", screen);
    }
}
