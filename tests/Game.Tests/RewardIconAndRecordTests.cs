/*
 * Checks that the mail reward icon helper gives a chip its atlas, sprite and a size fitted to the
 * view kind, and that the record panel shows its bound statistics and keeps following them after
 * binding.
 */
using UnityEngine;
using Xunit;

public class RewardIconAndRecordTests : GameTest
{
    [Fact]
    public void RewardIconTakesAtlasSpriteAndTheViewsSize()
    {
        MailAwardIconTools tools = new GameObject("Tools").AddComponent<MailAwardIconTools>();
        UISprite icon = new GameObject("Icon").AddComponent<UISprite>();
        icon.width = 100;
        icon.height = 50;

        // The main view scales the 100 by 50 icon to 80 by 40, keeping its 2:1 shape.
        tools.SetSprite(ref icon, ChipType.Lantern, ATTACHICON_TYPE.MAIN);
        Assert.Equal("ADD2_ATLAS", icon.atlas.name);
        Assert.Equal("Icon_Lantern", icon.spriteName);
        Assert.Equal(new Vector2(80, 40), icon.localSize);

        // The standalone view fits the shorter side, the others the longer one.
        tools.SetSprite(ref icon, ChipType.Lantern, ATTACHICON_TYPE.ALONE);
        // 130 is half of 260, so the 2:1 shape is kept here too.
        Assert.Equal(new Vector2(260, 130), icon.localSize);

        // Without a view the PK slot size is used, as PKTreeViewPanelLogic asks.
        MailAwardIconTools.m_pIns.SetSprite(ref icon, ChipType.Lantern);
        Assert.Equal(new Vector2(70, 35), icon.localSize);

        // A chip with no icon entry throws when it is looked up.
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => tools.SetSprite(ref icon, ChipType.IBExCoin, ATTACHICON_TYPE.MAIN));
    }

    [Fact]
    public void RecordPanelShowsAndFollowsTheBoundFigures()
    {
        RecordPanelLogic panel = new GameObject("Record").AddComponent<RecordPanelLogic>();
        TotalStatistics total = new TotalStatistics { Gold = 1200, GamePlayCount = 7 };
        SingleStatistics single = new SingleStatistics { Score = 880 };
        panel.BindTotalStatisticsInfoShow(total);
        panel.BindSingleStatisticsInfoShow(single);
        Assert.Equal("1200", panel.Coin_TotalTxt.text);
        Assert.Equal("7", panel.GamePlayCount_TotalTxt.text);
        Assert.Equal("880", panel.Score_SingleTxt.text);

        // Changing the bound objects after binding updates the labels with no new bind call.
        total.MonsterKill = 45;
        single.Length = 1500;
        Assert.Equal("45", panel.MonsterKill_TotalTxt.text);
        Assert.Equal("1500", panel.Length_SingleTxt.text);
    }
}
