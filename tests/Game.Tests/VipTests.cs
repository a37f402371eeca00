/*
 * Drives the VIP purchase through scripted panel play and checks its effects on level, free
 * revives and plane chips. An unpaid buy only requests the pay item, while a paid buy sets level
 * one and one free revive and, once the success tip is closed, adds one plane and shows the daily
 * award. Moving the server clock a day refills the revive and awards again.
 */
using System;
using MyTools;
using UnityEngine;
using Xunit;

public class VipTests : ServerTest
{
    /// <summary>
    /// Reads the IBPlane surplus count fresh on each use, so checks compare against the count saved
    /// before buying.
    /// </summary>
    static int Planes => ItemClassManager.m_pIns.GetItemSurplusNumber((int)ChipType.IBPlane);

    [Fact]
    public void VipIsBoughtOnlyWhenPaidAndItsDailyAwardAndRevivesComeEachDayAlsoOneFoundAtStart()
    {
        FinishTutorial();
        VipRunningData vip = Singleton<VipRunningData>.Instance;
        string screen = Play("call InitPanelLogic.Invoke_EnterVipSystemPanel\nframes 3\ncall VipSystemPanelLogic.Invoke_Buy\nframes 2\nshow");
        Assert.Contains("VipSystemPanel/BuyItemNameText label: 黄金VIP", screen);
        Assert.Contains("VipSystemPanel/VipEverydayGetNums0 label: 1", screen);
        Assert.Equal((int)PayType.Item31, PGIAPManager.sharedInstance.RequestedItems[^1]);
        Assert.Equal(0, vip.CurVipLevel);
        Assert.Equal(0, vip.FreeReviveCount);

        int planes = Planes;
        // The paid answer holds only for this buy; finally restores unpaid answers even if play
        // throws.
        PGIAPManager.AnswerPaidForTest = true;
        try { Play("call VipSystemPanelLogic.Invoke_Buy\nframes 2"); }
        finally { PGIAPManager.AnswerPaidForTest = false; }
        Assert.Equal(1, vip.CurVipLevel);
        Assert.Equal(1, vip.FreeReviveCount);
        screen = Play("call VipUpgradeSuccessTip.Invoke_CloseVipUpVipLevelSuccessPanel\nframes 2\nshow");
        Assert.Equal(planes + 1, Planes);
        Assert.Contains("VipDailyGetAwardTip(Clone)/DailyGetAwardNums_Text0 label: 1", screen);
        Assert.Contains("VipSystemPanel/BuyItemNameText label: 白金VIP", screen);

        vip.FreeRevive();
        Assert.Equal(0, vip.FreeReviveCount);
        // Spending a revive leaves the plane count unchanged.
        Assert.Equal(planes + 1, Planes);
        Server.ClockOffset = TimeSpan.FromDays(1);
        // Syncing after the offset lets the next frames see the new day.
        ServerTime.GetServerTime();
        Engine.Frames(2);
        Assert.Equal(1, vip.FreeReviveCount);
        Assert.Equal(planes + 2, Planes);

        // A day that turned while the game was closed: the first sync refills and awards as well.
        vip.FreeRevive();
        // The stored time is one day behind the server, which the restarted game reads at its
        // first sync.
        LocalInfoLogic.m_pIns.SetString("LastServerTime", Server.Now.AddDays(-1).ToString());
        Restart();
        string shown = Play("frames 3\nshow");
        Assert.Equal(1, Singleton<VipRunningData>.Instance.FreeReviveCount);
        Assert.Equal(planes + 3, Planes);
        Assert.Contains("VipDailyGetAwardTip(Clone)/DailyGetAwardNums_Text0 label: 1", shown);
    }
}
