/*
 * Plays the game after the tutorial through scripted Play commands and frame steps, then reads
 * values back from GamePlayerPrefsData and LocalInfoLogic. Moving Server.ClockOffset past the
 * coming midnight and then calling ServerTime.GetServerTime is what starts the new day in the
 * first test. In the second test the share flow's gem award is counted against the balance read
 * before the SUCCESS callback.
 */
using System;
using MyTools;
using UnityEngine;
using Xunit;

/// <summary>
/// The day's values: the share award after a run, and the daily counters the server clock resets.
/// </summary>
public class DailyAndShareTests : ServerTest
{
    [Fact]
    public void DailyValuesStartAgainWhenTheServerClockPassesMidnight()
    {
        FinishTutorial();
        Engine.Frames(2);
        // A first day starts with the day's values.
        Assert.Equal(10, GamePlayerPrefsData.Instance.TodayAnswerChance);
        GamePlayerPrefsData.Instance.SetTodayAnswerChanceValue(0);
        GamePlayerPrefsData.Instance.SetPreWarAnswerChanceValue(1);
        LocalInfoLogic.m_pIns.SetInt("TodayShareAwardGet", 1);

        // A restart on the same day must keep the zeroed chance rather than refill it.
        Restart();
        Engine.Frames(2);
        Assert.Equal(0, GamePlayerPrefsData.Instance.TodayAnswerChance);

        // The offset makes the server clock read one minute past the coming midnight; at 15:00
        // today, for example, it is 9 hours 1 minute.
        Server.ClockOffset = DateTime.Today.AddDays(1).AddMinutes(1) - DateTime.Now;
        ServerTime.GetServerTime();
        Engine.Frames(2);
        Assert.Equal(10, GamePlayerPrefsData.Instance.TodayAnswerChance);
        Assert.Equal(3, GamePlayerPrefsData.Instance.PreWarAnswerChance);
        // The default of 1 passed to GetInt makes a deleted key fail this check, so the flag has
        // to be stored as 0 by the new day.
        Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("TodayShareAwardGet", 1));
        Assert.DoesNotContain(Engine.Errors, e => e.Contains("Exception"));
    }

    [Fact]
    public void ShareAfterARunAsksTheSdkAndItsSuccessGivesTwoGemsOnceADay()
    {
        FinishTutorial();
        StartEndlessRun();
        // The script kills the runner on an obstacle, declines the revive and waits, so the finish
        // panel and its score are ready before sharing.
        Play("call DeathControl.EnterDeath OBSTACLE\nframes 30\ncall MainPanelLogic.Invoke_ResurrectNo\nframes 70");
        int score = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
        Assert.Contains("HighScoreShareTip(Clone)/scoreTxt label: " + score + "\n", Play("call FinishPanelLogic.Invoke_Share\nshow"));
        Play("call HighScoreShareTip.Invoke_ShareWeixin");
        // RequestedCalls[^1] is the last SDK call made, which must be ShareWeixin.
        Assert.Equal("ShareWeixin", ((PayThreeNet)PGIAPManager.sharedInstance.payInfo).RequestedCalls[^1]);

        CurrencyTypeValuePair gems = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM];
        int before = gems.CurrencyValue;
        Play("call FinishPanelLogic.OnSharedCallback SUCCESS");
        // The SUCCESS callback adds exactly 2 gems and replaces the share tip with the award tip.
        Assert.Equal(before + 2, gems.CurrencyValue);
        Assert.NotNull(GameObject.Find("ShareSuccessAwardTip(Clone)"));
        Assert.Null(GameObject.Find("HighScoreShareTip(Clone)"));

        // Shared again the same day: nothing more.
        Play("call FinishPanelLogic.Invoke_CloseShareAwardPanel\ncall FinishPanelLogic.Invoke_Share\ncall HighScoreShareTip.Invoke_ShareQZone\n"
            + "call FinishPanelLogic.OnSharedCallback SUCCESS");
        Assert.Equal(before + 2, gems.CurrencyValue);
        Assert.Null(GameObject.Find("ShareSuccessAwardTip(Clone)"));
        Assert.DoesNotContain(Engine.Errors, e => e.Contains("Exception"));
    }
}
