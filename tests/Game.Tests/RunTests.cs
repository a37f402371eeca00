/*
 * Plays an endless run: distance and score grow with frames, a left swipe moves the hero to lane
 * -1 and the given swipe brings it back to 0, and the gold picked up is what the main panel shows.
 */
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
    [Fact]
    public void AnEndlessRunGoesOnPicksUpCoinsAndASwipeChangesLane()
    {
        FinishTutorial();
        StartEndlessRun();
        Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
        CurStatistics run = RoleRunLogic.m_pIns.CurStatisticsInfo;
        int distance = run.Length;
        Play("frames 60");
        Assert.True(run.Length > distance);
        Assert.True(run.Score > 0);
        Play("call TouchScreenInput.OnSwipeLeft\nframes 10");
        Assert.Equal(-1, RoleControl.m_pIns.CurLane);
        Play("call TouchScreenInput.OnSwipe 120 10\nframes 10");
        Assert.Equal(0, RoleControl.m_pIns.CurLane);
        Play("frames 150");
        Assert.True(run.Gold > 0);
        Assert.Contains("MainPanel/CoinTxt label: " + run.Gold, Play("show"));
    }
}
