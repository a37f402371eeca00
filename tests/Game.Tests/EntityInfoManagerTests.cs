/*
 * Tests how EntityInfoManager chooses the current season, or failing that the next one, from a
 * schedule, and the Chinese date and time-left texts it builds for it. Schedule builds that
 * schedule as an EntityInfo array of START_TIME and FINISH_TIME pairs. TickCurEntityInfo takes the
 * date as an argument, so the results do not depend on the real clock.
 */
using System;
using LitJson;
using Xunit;

public class EntityInfoManagerTests : GameTest
{
    /// <summary>
    /// Arguments come as start, finish pairs, and pair n is described as "season n": ("a", "b",
    /// "c", "d") gives season 0 and season 1. An odd count throws IndexOutOfRangeException at
    /// startFinish[i + 1].
    /// </summary>
    static JsonData Schedule(params string[] startFinish)
    {
        JsonData list = new JsonData();
        list.SetJsonType(JsonType.Array);
        for (int i = 0; i < startFinish.Length; i += 2)
        {
            JsonData item = new JsonData();
            item["START_TIME"] = startFinish[i];
            item["FINISH_TIME"] = startFinish[i + 1];
            item["ENTITY_DESC"] = "season " + i / 2;
            list.Add(item);
        }
        JsonData root = new JsonData();
        root["EntityInfo"] = list;
        return root;
    }

    [Fact]
    public void PicksTheRunningActivityAndItsDates()
    {
        EntityInfoManager manager = Singleton<EntityInfoManager>.Instance;
        manager.Init(Schedule("2026-12-20", "2026-12-27", "2026-12-01", "2026-12-15"));
        // 13 December lies inside the second pair (1 to 15 December), so season 1 is current even
        // though it is listed after a later season.
        manager.TickCurEntityInfo(new DateTime(2026, 12, 13));
        Assert.True(manager.IsInEntityActivity);
        Assert.Equal("season 1", manager.CurEntityInfo.EntityDesc);
        Assert.Equal("本期活动时间：2026年12月1日-2026年12月15日", manager.GetEntityDateDesc());
        // Only the first two characters of the time-left text are compared, "2天", for 13 to 15
        // December.
        Assert.Equal("2天", manager.GetEntityTimeLeftStr(new DateTime(2026, 12, 13)).Substring(0, 2));
    }

    [Fact]
    public void OtherwiseTheNextWithinAWeekOrNothing()
    {
        EntityInfoManager manager = Singleton<EntityInfoManager>.Instance;
        manager.Init(Schedule("2026-12-30", "2027-01-05", "2026-12-18", "2026-12-25"));
        // Neither season contains 13 December; the one starting on 18 December is five days away,
        // within a week, so it is reported as the next season even though it is listed second.
        manager.TickCurEntityInfo(new DateTime(2026, 12, 13));
        Assert.True(manager.IsNext7Activity);
        Assert.StartsWith("下期活动时间：2026年12月18日", manager.GetEntityDateDesc());

        // By 1 February 2027 both seasons are over, so there is neither a current nor a next
        // season and the date text is empty.
        manager.TickCurEntityInfo(new DateTime(2027, 2, 1));
        Assert.False(manager.IsInEntityActivity || manager.IsNext7Activity);
        Assert.Equal(string.Empty, manager.GetEntityDateDesc());

        // An EntityInfo value that is not an array leaves the list empty instead of throwing.
        manager.Init(JsonMapper.ToObject("{\"EntityInfo\":-1}"));
        Assert.Empty(manager.EntityInfoLst);
    }
}
