using GameLogicNew.ItemLogic;
using Xunit;

public class InRunItemTests : ServerTest
{
    [Fact]
    public void AnInRunItemIsBoughtUsedAndWaitsForItsCooldown()
    {
        FinishTutorial();
        // A championship run: the item buttons cool down there.
        Play("call GameRunningData.UpdateGem 4\nframes 10\ncall InitPanelLogic.Invoke_EnterRankModel\nframes 5\ncall RegistPanel.Invoke_Regist\nframes 10\n"
            + "call RankPanel.Invoke_AttendRank\nframes 5\ncall CharacterPanelLogic.Invoke_StartGame\nframes 5\ncall ItemBeginPanelLogic.Invoke_StartGame\nframes 60");
        ItemInMainPanelShop dash = MainPanelLogic.m_pIns.IPDashInShop;

        // None in stock: the tap buys one for 2 gems and uses it.
        Play("call MainPanelLogic.Invoke_BuyIPDash\nframes 1");
        Assert.True(RoleLogic.m_pIns.IsDashing);
        Assert.True(dash.BInCD);
        Assert.Equal(2, GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
        Assert.Contains("MainPanel/IPDashNumTxt label: 0", Play("call MainPanelLogic.Invoke_BuyIPDash\nshow"));
        Assert.Equal(2, GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);

        // After the cooldown (15 s in a championship) the next tap works again.
        Play("frames 460");
        Assert.False(dash.BInCD);
        Play("call MainPanelLogic.Invoke_BuyIPDash\nframes 1");
        Assert.True(dash.BInCD);
        Assert.Equal(0, GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
        Assert.Equal(0, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.ICPDash));

        // With a full stock (99) a buy charges nothing.
        ItemClassManager.m_pIns.GetItem(ItemType.ICPDash, 99, false);
        Play("call GameRunningData.UpdateGem 2");
        dash.Invoke_BuyBeginItem();
        Assert.Equal(2, GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
    }
}
