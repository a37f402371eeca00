/*
 * Each test moves the server's clock through Server.ClockOffset, sets its switches or prize
 * counts, or takes it down, then lets frames pass so replies reach the client singletons and
 * checks what they hold. Restart starts the game anew from its saved data, which shows what
 * survives it. The helpers parse a reply's JSON, register an account and restart at a chosen
 * server time.
 */
using System;
using System.IO;
using GameLogicNew.RoleLogicNew;
using LitJson;
using MyTools;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's talk with its server, run against the server stand-in.
/// </summary>
public class ServerJobTests : ServerTest
{
    static JsonData json(string _reply)
    {
        // A reply is fields split by '|'; the JSON is the second field.
        return JsonMapper.ToObject(_reply.Split('|')[1]);
    }

    string register(string _name)
    {
        string error = null;
        // Registration is asked with a null success callback; only the error text is kept.
        Singleton<ServerLogic>.Instance.Regist(_name, "2", null, e => error = e);
        // One frame lets the reply arrive; null then means success, otherwise the error, e.g. one
        // holding 409 for a taken name.
        Engine.Frames(1);
        return error;
    }

    /// <summary>
    /// The game started anew with the server's clock at _t.
    /// </summary>
    void startAt(DateTime _t)
    {
        // The offset makes the server's Now fall at _t, e.g. _t one day behind now gives an offset
        // of minus one day.
        Server.ClockOffset = _t - DateTime.Now;
        // Restarting makes the startup fetch read the moved clock.
        Restart();
        Engine.Frames(2);
    }

    [Fact]
    public void StartupFetchFillsSeasonsPKAndActivitiesAndSurvivesTheServerDown()
    {
        // Two frames let the startup fetch fill every manager before it is read.
        Engine.Frames(2);
        DateTime now = Server.Now;
        Assert.Equal(Server.Rank.SeasonAt(now), Singleton<ClientRankLogic>.Instance.CurRankSeasonInfo.SeasonID);
        Assert.True(Singleton<ClientRankLogic>.Instance.BInActivity);
        Assert.Equal(Server.FunnyRank.SeasonAt(now), Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.SeasonID);
        Assert.Equal(1, (int)Singleton<PKLotteryManager>.Instance.WheelMap[TICKET_TYPE.Au].MaxLotteryCountDaily);
        Assert.Equal(3, Singleton<PKLotteryManager>.Instance.GetPKLotteryRemainNumber(TICKET_TYPE.Ag));
        Assert.True(Singleton<PKActivityManager>.Instance.IsActive());
        Assert.NotEmpty(Singleton<ActivityItemManager>.Instance.ItemLst);
        Assert.EndsWith("/prd/lantern_activity.php", Singleton<LanternLogic>.Instance.LanternActivityUrl);

        ServerDown();
        TextWriter stderr = Console.Error;
        StringWriter log = new StringWriter();
        // Failures are written to standard error, so it is captured here and put back in finally
        // even if the init throws.
        Console.SetError(log);
        try
        {
            new ServerLogicClient().Init();
            Engine.Frames(1);
        }
        finally
        {
            Console.SetError(stderr);
        }
        // With the server down the lantern address is emptied, both failures are logged and the
        // rank season from the earlier fetch is kept.
        Assert.Equal(string.Empty, Singleton<LanternLogic>.Instance.LanternActivityUrl);
        Assert.Contains("initRankInfoFail", log.ToString());
        Assert.Contains("getActivityInfoFail", log.ToString());
        Assert.Equal(Server.Rank.SeasonAt(now), Singleton<ClientRankLogic>.Instance.CurRankSeasonInfo.SeasonID);
    }

    [Fact]
    public void FunnyRankTakesTheScoreAndRollsOverWhenTheSeasonEnds()
    {
        Engine.Frames(2);
        Assert.Null(register("小王"));
        rivalScore("对手", 50);
        FunnyRankLogic logic = Singleton<FunnyRankLogic>.Instance;
        // A score of 12 against the rival's 50 ranks second; the reply fills the rank list with
        // both entries.
        logic.UpdateServerRankInfo(12, HeroType.Sugar, 3, "1", r => logic.UpdateCurRankLst(json(r)));
        Engine.Frames(1);
        Assert.Equal(2, logic.OwnCurRankInfo.CurRank);
        Assert.Equal(12, Singleton<FunnyRankData>.Instance.SumCount);
        Assert.Equal(2, logic.CurRankManager.ItemLst.Count);

        int season = logic.CurRankSeasonInfo.SeasonID;
        // One minute past the season's end, the next clock fetch rolls the season over.
        Server.ClockOffset = Server.FunnyRank.End(season) - DateTime.Now + TimeSpan.FromMinutes(1);
        ServerTime.GetServerTime();
        Engine.Frames(3);
        Assert.Equal(season + 1, logic.CurRankSeasonInfo.SeasonID);
        Assert.Equal(season, logic.LastRankSeasonInfo.SeasonID);
        Assert.Equal(2, logic.OwnLastRankInfo.CurRank);
        // The last season keeps rank 2; the new season has no score yet, shown as -1.
        Assert.Equal(-1, logic.OwnCurRankInfo.CurRank);
        Assert.True(logic.BInActivity);
    }

    [Fact]
    public void FunnyRankRollsOverTheFirstSeasonWhichHasNoPreviousOne()
    {
        // One minute before the first season ends; two minutes on it is one minute past, with
        // season 0 becoming the last one.
        startAt(Server.FunnyRank.End(0) - TimeSpan.FromMinutes(1));
        FunnyRankLogic logic = Singleton<FunnyRankLogic>.Instance;
        Assert.Null(logic.LastRankSeasonInfo);
        Server.ClockOffset += TimeSpan.FromMinutes(2);
        ServerTime.GetServerTime();
        Engine.Frames(3);
        Assert.Equal(1, logic.CurRankSeasonInfo.SeasonID);
        Assert.Equal(0, logic.LastRankSeasonInfo.SeasonID);
        Assert.True(logic.BInActivity);
    }

    [Fact]
    public void FunnyRankTakesTheNewAccountBeforeAnySeason()
    {
        // A day before season 0 there is no current season, but registering still fills own rank
        // info with the account's UID and rank -1.
        startAt(Server.FunnyRank.Start(0) - TimeSpan.FromDays(1));
        Assert.Null(register("小王"));
        FunnyRankLogic logic = Singleton<FunnyRankLogic>.Instance;
        Assert.Null(logic.CurRankSeasonInfo);
        logic.RegistSuccess(UserAccount.Instance);
        Assert.Equal(UserAccount.Instance.UID, logic.OwnCurRankInfo.UID);
        Assert.Equal(-1, logic.OwnCurRankInfo.CurRank);
    }

    [Fact]
    public void ServerClockTicksOnAndRaisesDateChangesAlsoWhileClosed()
    {
        Engine.Frames(2);
        ServerTimeManager clock = Singleton<ServerTimeManager>.Instance;
        Assert.True(clock.TickEnable);
        Assert.InRange((Server.Now - clock.CurTime).TotalSeconds, 0, 2);

        int changes = 0, refreshes = 0;
        ServerTimeManager.OnDateChangeEvent += d => changes++;
        ServerTimeManager.OnDateChange4RefreshEvent += d => refreshes++;
        // Puts the server 1.5 s before next midnight: one frame raises no date change, but
        // sleeping 1.6 s crosses it, raising each event once.
        Server.ClockOffset = DateTime.Today.AddDays(1).AddMilliseconds(-1500) - DateTime.Now;
        ServerTime.GetServerTime();
        Engine.Frames(1);
        Assert.Equal(0, changes);
        System.Threading.Thread.Sleep(1600);
        Engine.Frames(1);
        Assert.Equal(DateTime.Today.AddDays(1), clock.CurTime.Date);
        Assert.Equal(1, changes);
        Assert.Equal(1, refreshes);

        Restart();
        // The handlers are added again after the restart; the new clock raises each event once
        // more, making two.
        ServerTimeManager.OnDateChangeEvent += d => changes++;
        ServerTimeManager.OnDateChange4RefreshEvent += d => refreshes++;
        Engine.Frames(1);
        Assert.True(Singleton<ServerTimeManager>.Instance.TickEnable);
        Assert.Equal(2, changes);
        Assert.Equal(2, refreshes);
    }

    [Fact]
    public void ControlReplyBecomesServerInfoWithTheServersFlags()
    {
        ServerInfo info = null;
        bool failed = false;
        ServerControl.OnGetServerControlInfoSuccess += i => info = i;
        ServerControl.OnGetServerControlInfoFailed += () => failed = true;
        // ENABLE_IAP_TIP 0 turns the pop gift off and VERSION_CODE 21 comes back as the version
        // code.
        Server.Events.Switches["ENABLE_IAP_TIP"] = 0;
        Server.Events.Switches["VERSION_CODE"] = 21;
        ServerControl.m_pIns.ReCheckVersion();
        Engine.Frames(1);
        Assert.False(info.allowPopGift);
        Assert.True(info.allowShowActivityCenter);
        Assert.Equal(21, info.versionCode);
        Assert.Equal(BILLING_TYPE.SMALL_BILLING, info.PopStrategyLst[0].BillingType);

        ServerDown();
        // With the server down the check raises the failure event.
        ServerControl.m_pIns.ReCheckVersion();
        Engine.Frames(1);
        Assert.True(failed);
    }

    [Fact]
    public void ActivityRatesFollowTheWeeklyEventOfTheServerTime()
    {
        // A Wednesday after the month's first days (whose flash event would win).
        DateTime day = DateTime.Today;
        while (day.DayOfWeek != DayOfWeek.Wednesday || day.Day <= 3)
            day = day.AddDays(1);
        Engine.Frames(2);
        // At 12:30 that Wednesday coins pay double and gems stay at 1; at 15:00 both rates are 1,
        // so the event window holds 12:30 but not 15:00.
        Server.ClockOffset = day.AddHours(12.5) - DateTime.Now;
        ActivityLogic activity = ActivityLogic.m_pIns;
        activity.FetchInfo(Singleton<ProjectDataManager>.Instance, Singleton<ServerLogic>.Instance.Request, ActivityView.m_pIns);
        Engine.Frames(2);
        Assert.Equal(2f, activity.CoinRate);
        Assert.Equal(1f, activity.GemRate);
        Assert.Equal(12, activity.WeeklyInfoLst.Count);
        Assert.True(GameRunningData.m_pIns.m_bIsActivityAwared);

        Server.ClockOffset = day.AddHours(15) - DateTime.Now;
        activity.FetchInfo(Singleton<ProjectDataManager>.Instance, Singleton<ServerLogic>.Instance.Request, ActivityView.m_pIns);
        Engine.Frames(2);
        Assert.Equal(1f, activity.CoinRate);
        Assert.Equal(1f, activity.GemRate);
    }

    [Fact]
    public void RegisteredAccountIsKeptAcrossARestartAndGetsItsMail()
    {
        string name = null;
        Singleton<ServerLogic>.Instance.GetRandomName(r => name = json(r)["name"].ToString(), null);
        Engine.Frames(1);
        // A random name from the server registers, and the account is marked registered.
        Assert.Null(register(name));
        string uid = UserAccount.Instance.UID;
        Assert.True(UserAccount.Instance.IsRegisted);

        Restart();
        Engine.Frames(1);
        // After a restart the saved account keeps its UID and name and has one new mail.
        Assert.Equal(uid, UserAccount.Instance.UID);
        Assert.Equal(name, UserAccount.Instance.UName);
        Assert.Equal(1, Singleton<MailManager>.Instance.MailNewCount);
    }

    [Fact]
    public void RegistrationOfATakenNameFailsAndLeavesTheAccountUnregistered()
    {
        rivalScore("对手", 1);
        // The name is already taken by the rival, so the error carries 409 and the account stays
        // unregistered.
        Assert.Contains("409", register("对手"));
        Assert.False(UserAccount.Instance.IsRegisted);
    }

    [Fact]
    public void PrizeExchangeTakesTheChipsKeepsItsStateAndFallsBackOnTheNetworkTip()
    {
        // Inside this month's exchange window (the 20th to the month's end).
        Server.ClockOffset = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 21, 12, 0, 0) - DateTime.Now;
        Restart();
        FinishTutorial();
        Assert.Null(register("兑奖者"));
        // Setting this count to 0 makes prize 1 out of stock, which its exchange then reports.
        Server.Events.EntityPrizes[1][1] = 0;
        Play("call InitPanelLogic.Invoke_EnterEndlessMode\nframes 5");
        Assert.Contains("CharacterPanel/newEntityIcon sprite", Play("show"));
        string screen = Play("call CharacterPanelLogic.Invoke_EnterEntityShop\nframes 3\ncall EntityShopPanelLogic.Invoke_Exchange 0\nshow");
        Assert.Contains("PrizeTxts0 label: PS4 剩余5/5 需要50\n", screen);
        Assert.Contains("PrizeTxts2 label: 积木 剩余100/100 需要10", screen);
        // The season's dates and the time left to its end, from the server's clock.
        DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1), next = month.AddMonths(1);
        Assert.Contains($"DateTxt label: 本期活动时间：{month.Year}年{month.Month}月20日-{next.Year}年{next.Month}月1日\n", screen);
        // Time left runs from the 21st at 12:00 to the next month's first day: for a 30-day month
        // 9 days and 12 hours, shown as 11 hours because a little time has passed.
        Assert.Contains($"TimeLeftTxt label: {DateTime.DaysInMonth(month.Year, month.Month) - 21}天11小时", screen);
        // With no lanterns, all 50 for the first prize are missing.
        Assert.Contains("CommonTip(Clone)/contentTxt label: 灯笼不足，还差50个才能兑换！", screen);

        GameRunningData.m_pIns.AcceptReward(ChipType.Lantern, 60);
        // Prize 1 is out of stock; prize 0 takes 50 of the 60 lanterns, leaving 10, and its count
        // drops from 5 to 4.
        screen = Play("call EntityShopPanelLogic.Invoke_Exchange 1\nshow\ncall EntityShopPanelLogic.Invoke_Exchange 0\nframes 2\nshow");
        Assert.Contains("contentTxt label: 奖品已兑完，请期待下一期！", screen);
        Assert.Contains("PrizeTxts0 label: PS4 剩余4/5 需要50 已兑换", screen);
        Assert.Contains("ChipNumTxt label: 10", screen);

        Restart();
        // The exchange state is saved and shown again after a restart.
        Assert.True(Singleton<EntityDetailInfoManager>.Instance.EntityExchangeStateArr[0]);
        Assert.Contains("剩余4/5 需要50 已兑换", Play("call InitPanelLogic.Invoke_EnterEndlessMode\nframes 5\ncall CharacterPanelLogic.Invoke_EnterEntityShop\nframes 3\nshow"));

        ServerDown();
        // With the server down the exchange shows the request-failure tip, keeps the 10 lanterns
        // and is not marked done.
        screen = Play("call EntityShopPanelLogic.Invoke_Exchange 2\nframes 2\nshow");
        Assert.Contains("RequestFailTip(Clone) sprite", screen);
        Assert.Contains("ChipNumTxt label: 10", screen);
        Assert.DoesNotContain("积木 剩余100/100 需要10 已兑换", screen);
    }
}
