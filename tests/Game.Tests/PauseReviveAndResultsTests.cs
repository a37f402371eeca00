/*
 * Covers how a run ends. PauseAndReviveTests checks that a pause freezes distance and speed until
 * the back-to-game countdown ends, then walks through a free revive, a VIP revive and a refused
 * paid revive; its RunUntilDeath helper is also used by other test classes. ResultsTests puts the
 * server clock inside a coin event and checks the finish panel's doubled coins, the kept best
 * score and the saved totals.
 */
using System;
using System.Linq;
using Xunit;

public class PauseAndReviveTests : GameTest
{
    /// <summary>
    /// Runs on until an obstacle kills the hero, then until the revive offer is up.
    /// </summary>
    internal static void RunUntilDeath()
    {
        // Tries at most 100 steps of 10 frames (1000 frames in all) and fails if the hero is still
        // alive; the 30 extra frames let the revive offer appear.
        for (int i = 0; i < 100 && !DeathControl.m_pIns.BeInDeath; i++)
            Play("frames 10");
        Assert.True(DeathControl.m_pIns.BeInDeath);
        Play("frames 30");
    }

    [Fact]
    public void PausingStopsTheRunAndBackToGameGoesOnAfterTheCountdown()
    {
        FinishTutorial();
        StartEndlessRun();
        CurStatistics run = RoleRunLogic.m_pIns.CurStatisticsInfo;
        Play("call MainPanelLogic.Invoke_PauseGame");
        Assert.Equal(PANEL_NAME.PAUSE_PANEL, UILogic.m_pIns.CurPanelName);
        int distance = run.Length;
        float speed = SpeedManager.m_pIns.speed;
        Play("frames 60");
        Assert.Equal(distance, run.Length);
        Assert.Equal(speed, SpeedManager.m_pIns.speed);

        string counting = Play("call PausePanelLogic.Invoke_BackToGame\nframes 40\nshow");
        Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
        // 40 frames into the countdown the label reads 2 and the hero has not moved.
        Assert.Contains("CountDownLabel label: 2", counting);
        Assert.Equal(distance, run.Length);
        Play("frames 60");
        Assert.True(run.Length > distance);
        Assert.True(SpeedManager.m_pIns.speed > speed);
    }

    [Fact]
    public void FreeAndVipRevivesGoOnWithTheRunAndARefusedPaidOneEndsIt()
    {
        FinishTutorial();
        // These values are saved before Restart so the reloaded save starts at VIP level 1, with
        // one free revive and the special offer bought.
        LocalInfoLogic.m_pIns.SetInt("CurVipLevel", 1);
        LocalInfoLogic.m_pIns.SetInt("FreeReviveCount", 1);
        LocalInfoLogic.m_pIns.SetInt("HaveBuySpecialOfferPackage", 1);
        Restart();
        StartEndlessRun();
        CurStatistics run = RoleRunLogic.m_pIns.CurStatisticsInfo;
        Play("call TouchScreenInput.OnSwipeLeft");
        RunUntilDeath();
        // The first death of a save: mum's free revive after her line.
        Assert.Contains("ResurrectDescTxt label: 免费复活", Play("frames 30\ncall PKTutorialDialogManager.Invoke_NextAction\nshow"));
        // The free revive goes through Invoke_BuyRevive in the same way as a paid one, and the run
        // then continues.
        int distance = run.Length;
        Play("call PayManager.Invoke_BuyRevive\nframes 120");
        Assert.True(run.Length > distance);
        Assert.Equal(1, run.ReviveCount);

        RunUntilDeath();
        Assert.Contains("ResurrectDescTxt label: VIP免费复活 剩余1次", Play("show"));
        distance = run.Length;
        Play("call PayManager.Invoke_BuyRevive\nframes 120");
        Assert.True(run.Length > distance);
        Assert.Equal(2, run.ReviveCount);
        // The VIP revive used the one FreeReviveCount set above, which leaves 0.
        Assert.Equal(0, Singleton<VipRunningData>.Instance.FreeReviveCount);

        RunUntilDeath();
        Assert.Contains("ResurrectDescTxt label: 复活继续跑", Play("show"));
        Play("call PayManager.Invoke_BuyRevive");
        // With no free revive left the button requests PayType.Item13; no payment arrives, so
        // ReviveCount stays 2 and the run ends on the finish panel.
        Assert.Equal((int)PayType.Item13, PGIAPManager.sharedInstance.RequestedItems.Last());
        Play("frames 150");
        Assert.Equal(2, run.ReviveCount);
        Assert.Equal(PANEL_NAME.FINISH_PANEL, UILogic.m_pIns.CurPanelName);
    }
}

public class ResultsTests : ServerTest
{
    [Fact]
    public void ResultsShowTheRunWithTheActivityRateAddUpKeepTheBestAndStartAgainOrGoBack()
    {
        // A Wednesday at 12:30, in the weekly coin event (COIN:2), after the month's flash days.
        DateTime day = DateTime.Today;
        // Steps forward to the first Wednesday after the 3rd of a month; if today is Thursday the
        // 2nd, it stops on Wednesday the 8th.
        while (day.DayOfWeek != DayOfWeek.Wednesday || day.Day <= 3)
            day = day.AddDays(1);
        // Moves the server clock so that its current time is 12:30 on that day.
        Server.ClockOffset = day.AddHours(12.5) - DateTime.Now;
        FinishTutorial();
        Restart();
        StartEndlessRun();
        CurStatistics run = RoleRunLogic.m_pIns.CurStatisticsInfo;
        Play("frames 150\ncall TouchScreenInput.OnSwipeRight");
        PauseAndReviveTests.RunUntilDeath();
        int gold = run.Gold, score = run.Score, distance = run.Length;
        CurrencyTypeValuePair coins = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD];
        int before = coins.CurrencyValue;
        string results = Play("call MainPanelLogic.Invoke_ResurrectNo\nframes 70\nshow");
        Assert.True(gold > 0);
        // The event doubles the run's gold, so a run with 40 gold shows 80 and adds 80 to the
        // wallet.
        Assert.Contains("FinishPanel/CoinNumText label: " + gold * 2 + "\n", results);
        Assert.Contains("FinishPanel/CoinAddition_lab label: X2\n", results);
        Assert.Contains("FinishPanel/JewelNumText label: 0\n", results);
        Assert.Contains("FinishPanel/TotalScoreText label: " + score + "\n", results);
        Assert.Contains("FinishPanel/DistanceText label: " + distance + "\n", results);
        Assert.Equal(before + gold * 2, coins.CurrencyValue);

        // Again: a shorter run keeps the best score; then back to the hero panel and one more to the menu.
        Play("call FinishPanelLogic.Invoke_RestartGame\nframes 60");
        Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
        Play("call TouchScreenInput.OnSwipeLeft");
        PauseAndReviveTests.RunUntilDeath();
        // gold2 is already doubled, so the saved coin total below is gold * 2 + gold2.
        int gold2 = run.Gold * 2, score2 = run.Score;
        Assert.True(score2 < score);
        Assert.Contains("text_highRecord label: 历史最高分" + score + "\n", Play("call MainPanelLogic.Invoke_ResurrectNo\nframes 60\nshow"));
        Play("call FinishPanelLogic.Invoke_Return");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
        Play("call CharacterPanelLogic.Invoke_Return");
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);

        Restart();
        string record = Play("call InitPanelLogic.Invoke_OptionsPanel\nshow");
        // After a restart the options panel sums both runs from the save; for example, 80 + 60
        // coins and two games played.
        Assert.Contains("Coin_TotalTxt label: " + (gold * 2 + gold2) + "\n", record);
        Assert.Contains("Score_TotalTxt label: " + (score + score2) + "\n", record);
        Assert.Contains("GamePlayCount_TotalTxt label: 2\n", record);
        Assert.Contains("Score_SingleTxt label: " + score + "\n", record);
    }
}
