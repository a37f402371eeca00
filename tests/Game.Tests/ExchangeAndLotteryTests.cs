/*
 * Feeds server-style JSON into EntityDetailInfoManager and PKLotteryManager, then reads back
 * stock, exchange state and ticket counts, with Restart between the steps to check what was
 * stored. Entities builds one season of data with two entries, INDEX 1 for Jimu and INDEX 2 for
 * PS4, and sends every number as a string.
 */
using LitJson;
using MyTools;
using Xunit;

public class ExchangeAndLotteryTests : GameTest
{
    static JsonData Entities(int season)
    {
        return JsonMapper.ToObject("{\"ENTITY_SEASON\":\"" + season + "\",\"ENTITY_DATA\":["
            + "{\"INDEX\":\"1\",\"ENTITY_TYPE\":\"" + (int)ChipType.Jimu + "\",\"LEFT_COUNT\":\"4\",\"CONFIG_COUNT\":\"10\",\"NEED_COUNT\":\"30\"},"
            + "{\"INDEX\":\"2\",\"ENTITY_TYPE\":\"" + (int)ChipType.PS4 + "\",\"LEFT_COUNT\":\"1\",\"CONFIG_COUNT\":\"2\",\"NEED_COUNT\":\"500\"}]}");
    }

    [Fact]
    public void EntityStockAndNeedFromTheServerWithTheirConfig()
    {
        EntityDetailInfoManager entities = Singleton<EntityDetailInfoManager>.Instance;
        entities.Init(Entities(3));
        EntityDetailData ps4 = entities.GetEntityInfo(ChipType.PS4);
        Assert.Equal(1, ps4.CurEntityData.LeftCount);
        Assert.Equal(500, ps4.CurEntityData.ExchangeNeedCount);
        Assert.Equal(ChipType.PS4, ps4.CurEntityConfig.EntityType);
        // The int overload is zero-based: 0 gives the Jimu entry (INDEX 1), and 2 gives null
        // because there are only two entries.
        Assert.Equal(ChipType.Jimu, entities.GetEntityInfo(0).CurEntityData.EntityType);
        Assert.Null(entities.GetEntityInfo(2));
    }

    [Fact]
    public void ExchangeStateIsStoredAndWipedByANewSeason()
    {
        Singleton<EntityDetailInfoManager>.Instance.Init(Entities(3));
        // The exchange state is set for the entry at index 1 under season 3.
        Singleton<EntityDetailInfoManager>.Instance.SetExchangeState(1, true);

        Restart();
        EntityDetailInfoManager entities = Singleton<EntityDetailInfoManager>.Instance;
        Assert.True(entities.EntityExchangeStateArr[1]);
        entities.Init(Entities(3));
        // Re-initialising with the same season 3, or with season -1, keeps the stored state; only
        // a different season, 4, clears it and becomes CurSeasonID.
        entities.Init(JsonMapper.ToObject("{\"ENTITY_SEASON\":\"-1\"}"));
        Assert.True(entities.EntityExchangeStateArr[1]);
        entities.Init(Entities(4));
        Assert.False(entities.EntityExchangeStateArr[1]);
        Assert.Equal(4, entities.CurSeasonID);
    }

    [Fact]
    public void LotterySpendsAndKeepsTicketsAndANewDayRefills()
    {
        PKLotteryManager lottery = Singleton<PKLotteryManager>.Instance;
        // Daily allowances: Cu 3, Ag 2, Au 1.
        lottery.Init(JsonMapper.ToObject("[{\"ticket_type\":\"Cu\",\"daily_count\":3},{\"ticket_type\":\"Ag\",\"daily_count\":2},{\"ticket_type\":\"Au\",\"daily_count\":1}]"));
        Assert.Equal(1, lottery.CanPKLotteryOnce(TICKET_TYPE.Cu));
        lottery.PKLotteryOnce(TICKET_TYPE.Cu);
        // After one Cu draw the answer goes from 1 to -1, and after the Au draw below it is -2, so
        // the two negative values are separate results.
        Assert.Equal(-1, lottery.CanPKLotteryOnce(TICKET_TYPE.Cu));
        lottery.GetAndSave("Cu", 2);
        // GetAndSave stores 2 Cu tickets, which the restart must keep; RefreshAllowedLC runs
        // before the restart, and afterwards Cu again shows its full 3 remaining despite the
        // earlier draw.
        lottery.RefreshAllowedLC();

        Restart();
        lottery = Singleton<PKLotteryManager>.Instance;
        Assert.Equal(2, lottery.GetPKLotteryNumber(TICKET_TYPE.Cu));
        Assert.Equal(3, lottery.GetPKLotteryRemainNumber(TICKET_TYPE.Cu));
        Assert.Equal(1, lottery.GetPKLotteryRemainNumber(TICKET_TYPE.Au));
        lottery.PKLotteryOnce(TICKET_TYPE.Au);
        Assert.Equal(-2, lottery.CanPKLotteryOnce(TICKET_TYPE.Au));
    }
}
