/*
 * Drives the menu's rank, PK and parent-child modes end to end with the test server. Each test
 * finishes the tutorial, steers panels with Play scripts made of call and frames lines, reads the
 * shown screen text and checks game singletons. Runs end through PauseAndReviveTests.RunUntilDeath
 * and a declined revive, and currency and runToDeath are shared helpers that read a wallet and
 * carry a run to the finish panel.
 */
using MyTools;
using Xunit;

/// <summary>
/// The menu's modes with the server stand-in: funny-rank seasons, PK and parent-child.
/// </summary>
public class ModesTests : ServerTest
{
    static int currency(CURRENCY_TYPE _type)
    {
        return GameRunningData.m_pIns.CurrencyInfoMap[_type].CurrencyValue;
    }

    /// <summary>
    /// Runs from the item panel until the hero dies and takes no revive.
    /// </summary>
    static string runToDeath()
    {
        // The rival's HP bar is a PK run's.
        Assert.DoesNotContain("NPCViewLogic/HPSlider bar", Play("call ItemBeginPanelLogic.Invoke_StartGame\nframes 10\ncall TouchScreenInput.OnSwipeLeft\nshow"));
        PauseAndReviveTests.RunUntilDeath();
        // Declining the revive leads to the finish panel, and that screen's text is returned.
        return Play("call MainPanelLogic.Invoke_ResurrectNo\nframes 5\nshow");
    }

    [Fact]
    public void FunnyRankListShowsTheSeasonAndARowsDetailAndARankRunSubmitsItsKicks()
    {
        FinishTutorial();
        // The rival scored 5 before the restart becomes the list's row and the detail that the
        // assertions below expect.
        rivalScore("对手", 5);
        Restart();
        string list = Play("frames 2\ncall InitPanelLogic.Invoke_EnterFunnyRankModel\nframes 2\ncall RegistPanel.Invoke_Regist\nframes 2\nshow");
        FunnyRankLogic logic = Singleton<FunnyRankLogic>.Instance;
        Assert.Contains("FunnyRankLstPanel/themeName label: " + logic.CurRankSeasonInfo.RankName, list);
        // Before any rank run the player has no entry, so the own-rank label shows placeholder
        // text rather than a number.
        Assert.Contains("FunnyRankLstPanel/ownRankTxt label: 暂无", list);
        Assert.Contains("RankViewItem(Clone)/UserNameTxt label: 对手", list);
        string detail = Play("call RankViewItem.Invoke_ShowDetail\nframes 2\nshow");
        Assert.Contains("FunnyRankDetailPanel/userNameTxt label: 对手", detail);
        Assert.Contains("FunnyRankDetailPanel/rankAwardTxt label: 金奖章x1", detail);

        // A championship run in a season that counts its kicked monsters.
        Assert.Equal(FUNNY_RANK_THEME.KICK_MONSTER, logic.CurRankSeasonInfo.FunnyRankTheme);
        Play("call FunnyRankDetailPanel.Invoke_Return\ncall FunnyRankPanel.Invoke_Return\nframes 2\ncall InitPanelLogic.Invoke_EnterRankModel\nframes 2\n"
            + "call RankPanel.Invoke_AttendRank\nframes 2\ncall CharacterPanelLogic.Invoke_StartGame\nframes 2");
        Play("call ItemBeginPanelLogic.Invoke_StartGame\nframes 10\ncall TouchScreenInput.OnSwipeLeft");
        // The kill count is set to 7 before the run goes on, and the finish panel, the list and
        // FunnyRankData all expect exactly 7.
        RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill = 7;
        PauseAndReviveTests.RunUntilDeath();
        string finish = Play("call MainPanelLogic.Invoke_ResurrectNo\nframes 5\nshow");
        Assert.Contains("FinishPanel/GhostKillText label: 7", finish);
        Assert.Contains("FinishPanel/ghostKillDesc label: 踢飞怪物", finish);
        list = Play("call FinishPanelLogic.Invoke_EnterFunnyRankLstPanel\nframes 2\nshow");
        // The player ranks 1 because the submitted 7 is above the rival's 5.
        Assert.Contains("FunnyRankLstPanel/ownRankTxt label: 1", list);
        Assert.Contains("FunnyRankLstPanel/ownScoreTxt label: 7", list);
        Assert.Equal(7, Singleton<FunnyRankData>.Instance.SumCount);
    }

    [Fact]
    public void PKBracketRacesAgainstTheRivalAndTheTicketLottery()
    {
        FinishTutorial();
        // Seeding Random makes the draw repeatable, but the assertion below still accepts any of
        // three outcomes: more gold, more gems, or a second Ag ticket.
        UnityEngine.Random.InitState(1);
        string entrance = Play("frames 2\ncall InitPanelLogic.Invoke_ShowPK\nframes 2\ncall RegistPanel.Invoke_Regist\nframes 2\nshow");
        Assert.Contains("PKEntrancePanel/CuTicketTxt label: 1", entrance);
        int gold = currency(CURRENCY_TYPE.GOLD), gem = currency(CURRENCY_TYPE.GEM);
        string drawn = Play("call PKEntrancePanelLogic.Invoke_PKLottery Cu\nframes 2\nshow");
        Assert.Contains("PKEntrancePanel/CuTicketTxt label: 0", drawn);
        Assert.True(currency(CURRENCY_TYPE.GOLD) > gold || currency(CURRENCY_TYPE.GEM) > gem
            || Singleton<PKLotteryManager>.Instance.GetPKLotteryNumber(TICKET_TYPE.Ag) == 2);
        // A second draw with no Cu ticket left is refused with the shortage text and leaves the
        // count at 0.
        Assert.Contains("LotteryResultTxt label: 奖券不足", Play("call PKEntrancePanelLogic.Invoke_PKLottery Cu\nframes 2\nshow"));
        Assert.Equal(0, Singleton<PKLotteryManager>.Instance.GetPKLotteryNumber(TICKET_TYPE.Cu));

        string bracket = Play("call PKEntrancePanelLogic.Invoke_EnterRoom 1\nframes 2\nshow");
        PKLogic.ThemeInfo theme = PKLogic.m_pIns.GetThemeInfo(PKRunningLogic.m_pIns.ThemeID);
        Assert.Contains("PKTreeViewPanel/GoalDesc label: " + theme.Desc, bracket);
        Assert.Contains("PKTreeViewPanel/NPCInfo3/TurnTxt label: 八分之一决赛", bracket);
        Assert.Contains("PKTreeViewPanel/ChampionAwardTxt1 label: x3000", bracket);
        // Changing role opens the character panel preset to the theme's recommended hero.
        Play("call PKTreeViewPanelLogic.Invoke_ChangeRole\nframes 2");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(theme.RecommendRole, CharacterPanelLogic.m_pIns.PreSeeRoleType);

        Play("call CharacterPanelLogic.Invoke_Return\nframes 2\ncall PKTreeViewPanelLogic.Invoke_StartPKGame\nframes 2\n"
            + "call CharacterPanelLogic.Invoke_StartGame\nframes 2\ncall ItemBeginPanelLogic.Invoke_StartGame\nframes 60");
        // The first PK race opens with its rules, line after line.
        for (int i = 0; i < 3; i++)
            Play("call PKTutorialDialogManager.Invoke_NextAction\nframes 60");
        // After the rules the race is under way: the rival has moved, its HP bar is full and the
        // hero has covered ground.
        Assert.True(PKRunningLogic.m_pIns.Rival.Distance > 0);
        Assert.Contains("NPCViewLogic/HPSlider bar: 1", Play("show"));
        Assert.True(RoleRunLogic.m_pIns.CurStatisticsInfo.Length > 0);
        // Thrown weapons beat the rival's HP down: the match is won and the bracket moves on.
        Assert.Contains("MainPanel/PKGameOverTxt label: 胜利！进入下一轮", Play("call PKControl.BeAttack 100\nframes 2\nshow"));
        // Continuing after the win goes back to the bracket, with the player's head now in the
        // next round's slot.
        bracket = Play("call MainPanelLogic.Invoke_PKGameOverContinue\nframes 2\nshow");
        Assert.Contains("PKTreeViewPanel/BigBtnTxt label: 开始比赛", bracket);
        Assert.Contains("PKTreeViewPanel/PlayerInfo3/Icon sprite: Head_BHSon", bracket);
        Assert.Equal(3, PKRunningLogic.m_pIns.TurnID);

        // The next match is lost: the bracket ends.
        Play("call PKTreeViewPanelLogic.Invoke_StartPKGame\nframes 2\ncall ItemBeginPanelLogic.Invoke_StartGame\nframes 90\ncall TouchScreenInput.OnSwipeRight");
        // In this match the hero dies before the rival is beaten, and that is the lost match
        // checked below.
        PauseAndReviveTests.RunUntilDeath();
        Assert.Contains("MainPanel/PKGameOverTxt label: 失败了，下次再来", Play("call MainPanelLogic.Invoke_ResurrectNo\nframes 2\nshow"));
        Play("call MainPanelLogic.Invoke_PKGameOverContinue\nframes 2");
        // A lost match returns to the PK entrance and clears the bracket's progress object.
        Assert.Equal(PANEL_NAME.PKENTERANCEPANEL, UILogic.m_pIns.CurPanelName);
        Assert.Null(PKLogic.m_pIns.PKProgressInfoObj);
    }

    [Fact]
    public void ParentAndChildRunThenTheResultAndItsLotteryAward()
    {
        FinishTutorial();
        Play("frames 2\ncall InitPanelLogic.Invoke_StartQinZi\nframes 2\ncall QinZiPanelLogic.Invoke_StartGame\nframes 2\ncall CharacterPanelLogic.Invoke_StartGame\nframes 2");
        // The first run is the parent's, and its grade is read once the flow is back on the mode
        // panel.
        runToDeath();
        Play("call FinishPanelLogic.Invoke_QinZiContinue\nframes 2");
        Assert.Equal(PANEL_NAME.QINZI_PANEL, UILogic.m_pIns.CurPanelName);
        int parentGrade = QinZiLogic.m_pIns.ParentInfo.Grade;
        Play("call QinZiPanelLogic.Invoke_StartGame\nframes 2\ncall CharacterPanelLogic.Invoke_StartGame\nframes 2");
        runToDeath();
        // The second run is the child's, and its result is read before continuing to the result
        // panel.
        int childGrade = QinZiLogic.m_pIns.CurrentGameResult;
        string result = Play("call FinishPanelLogic.Invoke_QinZiContinue\nframes 2\nshow");
        Assert.Equal(PANEL_NAME.QINZIRESULT_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Contains("QinZiResultPanel/FormerResultNumber label: " + childGrade, result);
        Assert.Contains("QinZiResultPanel/LatterResultNumber label: " + parentGrade, result);
        Assert.Contains("QinZiResultPanel/FormerRoleName label: 大头儿子", result);
        // A tie counts as the child's win, because the check is childGrade >= parentGrade.
        Assert.Equal(childGrade >= parentGrade, QinZiLogic.m_pIns.ChildWin);

        int wealth = currency(CURRENCY_TYPE.GOLD) + currency(CURRENCY_TYPE.GEM);
        string lottery = Play("call QinZiResultPanelLogic.Invoke_StartQinZiLottory\nframes 150\nshow");
        // Takes the text after the 32-character prefix up to the line end; for example
        // "QZLotteryPanel/AwardTxt label: x150" gives 150.
        string award = lottery.Substring(lottery.IndexOf("QZLotteryPanel/AwardTxt label: x") + 32).Split('\n')[0];
        // Whether the award is paid in gold or gems, it must raise their sum by exactly that
        // number.
        Assert.Equal(wealth + int.Parse(award), currency(CURRENCY_TYPE.GOLD) + currency(CURRENCY_TYPE.GEM));
        Play("call QZSlotManager.Invoke_Close\nframes 2");
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
    }
}
