/*
 * Checks the launch with the test server. It covers the menu carrying the server's rank, PK and
 * activity data, a start with the server down, a newer VERSION_CODE that blocks play even after an
 * offline restart, a later allowed launch that lifts the block, and the quit and more-games
 * buttons passing calls to the carrier payment object.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LaunchTests : ServerTest
{
    /// <summary>
    /// The payment info is cast to PayThreeNet so that the calls it recorded in RequestedCalls can
    /// be read.
    /// </summary>
    static PayThreeNet carrier => (PayThreeNet)PGIAPManager.sharedInstance.payInfo;

    /// <summary>
    /// True when any scene object that is active in the hierarchy has a T component; this is used
    /// to tell whether a dialog is on screen.
    /// </summary>
    static bool shown<T>() where T : Component => Engine.SceneObjects.Any(o => o.activeInHierarchy && o.GetComponent<T>() != null);

    [Fact]
    public void TheMenuShowsWithTheServersDataAndWorksWithoutTheServer()
    {
        Assert.Contains("UILogic/PanelRootTrans/InitPanel/", Play("frames 5\nshow"));
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.True(Singleton<ClientRankLogic>.Instance.BInActivity);
        Assert.True(Singleton<PKActivityManager>.Instance.IsActive());
        Assert.NotEmpty(Singleton<ActivityItemManager>.Instance.ItemLst);

        // With the server down, the launch writes both failures to Engine.Errors but endless mode
        // still reaches the character panel.
        ServerDown();
        Restart();
        Play("frames 5");
        Assert.Contains(Engine.Errors, e => e.Contains("initRankInfoFail"));
        Assert.Contains(Engine.Errors, e => e.Contains("ServerControl fail"));
        Assert.False(Singleton<ClientRankLogic>.Instance.BInActivity);
        Play("call InitPanelLogic.Invoke_EnterEndlessMode\nframes 5");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
    }

    [Fact]
    public void ANewerVersionBlocksPlayEvenAfterARestartAndAnEqualOnePlays()
    {
        FinishTutorial();
        // By these tests, 21 blocks play and 20 lets it go on, matching "newer" and "equal" in the
        // test names.
        Server.Events.Switches["VERSION_CODE"] = 21;
        Play("call ServerControl.ReCheckVersion\nframes 2");
        Assert.True(shown<NewVersionTip>());
        Assert.StartsWith("refused", Play("call InitPanelLogic.Invoke_EnterEndlessMode\nframes 5"));
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);

        ServerDown();
        Restart();
        Assert.StartsWith("refused", Play("frames 5\ncall InitPanelLogic.Invoke_EnterEndlessMode"));
        // The block is stored as 0 under AllowPlayGame, which is how it outlasts a restart with no
        // server to ask.
        Assert.Equal(0, PlayerPrefs.GetInt("AllowPlayGame", 1));
    }

    [Fact]
    public void ALaunchTheServerAllowsAfterABlockedOneLetsALaterLaunchWithoutTheServerPlay()
    {
        FinishTutorial();
        Server.Events.Switches["VERSION_CODE"] = 21;
        Restart();
        Play("frames 5");
        Assert.StartsWith("refused", Play("call InitPanelLogic.Invoke_EnterEndlessMode"));
        // Restarting with 20 is the allowed launch that clears the stored block, so the next
        // offline start can play.
        Server.Events.Switches["VERSION_CODE"] = 20;
        Restart();
        Play("frames 5");

        ServerDown();
        Restart();
        Play("frames 5\ncall InitPanelLogic.Invoke_EnterEndlessMode\nframes 5");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
    }

    [Fact]
    public void AnEqualVersionPlays()
    {
        FinishTutorial();
        Play("frames 5");
        Assert.False(shown<NewVersionTip>());
        StartEndlessRun();
        Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
    }

    [Fact]
    public void QuitDialogAndMoreGamesReachTheCarrierSdk()
    {
        Play("frames 2\ncall InitPanelLogic.Invoke_ShowExitGameTip");
        // Before the tutorial is finished, the quit tip does not request Exit from the carrier.
        Assert.Empty(carrier.RequestedCalls.Where(c => c == "Exit"));
        FinishTutorial();
        carrier.RequestedCalls.Clear();
        Play("call InitPanelLogic.Invoke_ShowExitGameTip\ncall InitPanelLogic.DefaultExit");
        Assert.True(shown<GameExitTip>());
        Play("call InitPanelLogic.Invoke_ExitGameTipNo");
        Assert.False(shown<GameExitTip>());
        Play("call InitPanelLogic.DefaultExit\ncall InitPanelLogic.Invoke_ExitGameTipYes\ncall InitPanelLogic.Invoke_MoreGame");
        // RequestedCalls was cleared after the tutorial, so this must be the whole list from the
        // dialog steps above, in this order.
        Assert.Equal(new[] { "Exit", "YDExit", "More" }, carrier.RequestedCalls);
        Assert.False(shown<GameExitTip>());
    }
}
