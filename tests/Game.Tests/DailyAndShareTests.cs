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

        Restart();
        Engine.Frames(2);
        Assert.Equal(0, GamePlayerPrefsData.Instance.TodayAnswerChance);

        Server.ClockOffset = DateTime.Today.AddDays(1).AddMinutes(1) - DateTime.Now;
        ServerTime.GetServerTime();
        Engine.Frames(2);
        Assert.Equal(10, GamePlayerPrefsData.Instance.TodayAnswerChance);
        Assert.Equal(3, GamePlayerPrefsData.Instance.PreWarAnswerChance);
        Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("TodayShareAwardGet", 1));
    }
}
