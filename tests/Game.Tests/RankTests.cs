using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// Ranks: the championship seasons from the menu and after a run, the local ladder after a run.
/// </summary>
public class RankTests : ServerTest
{
    /// <summary>
    /// From the championship list: attend, start from the hero and items panels, run a little, die
    /// without a revive, and go on from the results to the list; returns the run's score and the list.
    /// </summary>
    static (int, string) rankRun()
    {
        Play("call RankPanel.Invoke_AttendRank\nframes 2\ncall CharacterPanelLogic.Invoke_StartGame\nframes 2\n"
            + "call ItemBeginPanelLogic.Invoke_StartGame\nframes 20");
        // A championship run, on the championship's roads.
        Assert.True(Singleton<GameModeControl>.Instance.IsInRankMode());
        Assert.Equal(Singleton<RankConfigManager>.Instance.RoadNumberToChange, SceneBuilder.RoadNumberToChange);
        Play("call DeathControl.EnterDeath OBSTACLE\nframes 30\ncall MainPanelLogic.Invoke_ResurrectNo\nframes 5");
        int score = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
        return (score, Play("call FinishPanelLogic.Invoke_EnterRankLstPanel\nframes 3\nshow"));
    }

    /// <summary>
    /// Another player's championship score, sent straight to the server (which then takes unsigned
    /// requests).
    /// </summary>
    void rivalScore(string _name, int _score)
    {
        Server.HashKey = null;
        lock (Server.Lock)
        {
            JsonData a = JsonMapper.ToObject(Server.Answer(new GameServer.Request { Script = "account_system.php",
                Fields = { new("opc", "101"), new("name", _name), new("icon", "2") } }).Split('|')[1]);
            Server.Answer(new GameServer.Request { Script = "rank_system2.1.php", Fields = { new("opc", "401"), new("uid", a["u_id"].ToString()),
                new("key", a["key"].ToString()), new("score", _score.ToString()), new("role", "3"), new("lv", "2"), new("equip", "1") } });
        }
    }

    [Fact]
    public void ChampionshipListsARunsScoreTheRankDownTipAPlayersDetailAndTheRulesAndLimitsRevives()
    {
        FinishTutorial();
        Engine.Frames(2);
        string season = "大奖赛第" + Server.Rank.SeasonAt(Server.Now) + "季";
        string list = Play("call InitPanelLogic.Invoke_EnterRankModel\nframes 2\ncall RegistPanel.Invoke_Regist\nframes 2\nshow");
        Assert.Contains("RankLstPanel/themeName label: " + season, list);
        Assert.Contains("ownRankInfoObj/RankTxt label: 暂无", list);

        int roads = SceneBuilder.RoadNumberToChange;
        (int score, string shown) = rankRun();
        Assert.True(score > 0);
        Assert.Contains("ownRankInfoObj/RankTxt label: 1", shown);
        Assert.Contains("ownRankInfoObj/ScoreTxt label: " + score, shown);
        // The game's own roads again.
        Assert.Equal(roads, SceneBuilder.RoadNumberToChange);

        // A rival passes; the next run's lower place shows the rank-down tip.
        rivalScore("对手", score + 1000);
        shown = rankRun().Item2;
        Assert.Contains("RankLstPanel/lastRankTipTxt label: 1", shown);
        Assert.Contains("RankLstPanel/curRankTipTxt label: 2", shown);
        Assert.Contains("uiGridObj/RankViewItem(Clone)/UserNameTxt label: 对手", shown);
        Play("call RankPanel.Invoke_CloseRankDownwardTip");

        System.Linq.Enumerable.First(RankViewManager.m_pIns.GetComponentsInChildren<RankViewItem>(), r => r.UserNameTxt.text == "对手").Invoke_ShowDetail();
        shown = Play("frames 2\nshow");
        Assert.Equal(PANEL_NAME.RANKDETAIL_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Contains("RankDetailPanel/userNameTxt label: 对手", shown);
        Assert.Contains("RankDetailPanel/highestScoreTxt label: " + (score + 1000), shown);
        Assert.Contains("RankDetailPanel/roleLevelTxt label: LV.2", shown);
        // A detail that leaves pre_score out: no previous season.
        RankItem detail = new RankItem();
        detail.FillValue(JsonMapper.ToObject("{\"role\": 3, \"lv\": 2, \"equip\": \"1\"}"));
        Assert.Equal(-1, detail.LastSeasonRank);

        shown = Play("call RankDetailPanel.Invoke_Return\ncall RankPanel.Invoke_RankRule\nframes 2\nshow");
        Assert.Contains("CurRankRulePanel/SeasonNameTxt label: " + season, shown);
        shown = Play("call CurRankRulePanelLogic.Invoke_BringLastPanelIn\ncall RankPanel.Invoke_ShowLastRankLst\nframes 2\nshow");
        Assert.NotNull(GameObject.Find("lastRankNoneObj"));

        // A run takes RankSystem's RC revives (2, a VIP's free ones here); the next death ends it with no offer.
        LocalInfoLogic.m_pIns.SetInt("CurVipLevel", 3);
        LocalInfoLogic.m_pIns.SetInt("FreeReviveCount", 3);
        Restart();
        Play("frames 2\ncall InitPanelLogic.Invoke_EnterRankModel\nframes 2\ncall RankPanel.Invoke_AttendRank\nframes 2\n"
            + "call CharacterPanelLogic.Invoke_StartGame\nframes 2\ncall ItemBeginPanelLogic.Invoke_StartGame\nframes 20");
        string death = "call DeathControl.EnterDeath OBSTACLE\nframes 30\nshow", revive = "call PayManager.Invoke_BuyRevive\nframes 30\n";
        Assert.Contains("ResurrectDescTxt label: VIP免费复活 剩余3次", Play(death));
        Assert.Contains("ResurrectDescTxt label: VIP免费复活 剩余2次", Play(revive + death));
        Assert.DoesNotContain("ResurrectDescTxt", Play(revive + death));
        Assert.Equal(PANEL_NAME.FINISH_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(1, Singleton<VipRunningData>.Instance.FreeReviveCount);
        Assert.DoesNotContain(Engine.Errors, e => e.Contains("Exception"));
    }

    [Fact]
    public void LadderAfterARunShowsTheRiseAndPaysItsAwardsOnce()
    {
        // A best score that passes the last two rivals (10000 and 20000) and was never shown.
        FinishTutorial();
        LocalInfoLogic.m_pIns.SetInt("SingleScore", 25000);
        Restart();
        StartEndlessRun();
        string results = Play("call DeathControl.EnterDeath OBSTACLE\nframes 30\ncall MainPanelLogic.Invoke_ResurrectNo\nframes 70\nshow");
        Assert.Contains("FinishPanel/restartGameTxt label: 继续", results);
        CurrencyTypeValuePair coins = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD];
        CurrencyTypeValuePair gems = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM];
        int coinsBefore = coins.CurrencyValue, gemsBefore = gems.CurrencyValue;
        string ladder = Play("call FinishPanelLogic.Invoke_RestartGame\nframes 100\nshow");
        Assert.Equal(PANEL_NAME.RANK_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Contains("RankItem(Clone)/RankIcon sprite: Icon_Num7\nUILogic/PanelRootTrans/RankPanel/ItemRoot/RankItem(Clone)/RoleIcon sprite: Head_BHSon\n"
            + "UILogic/PanelRootTrans/RankPanel/ItemRoot/RankItem(Clone)/NameTxt label: 你", ladder);
        Assert.Contains("RankAwardTip(Clone)/coinTxt label: x800", ladder);
        Assert.Equal(coinsBefore + 500 + 300, coins.CurrencyValue);
        Assert.Equal(gemsBefore + 3 + 2, gems.CurrencyValue);

        // The next run's results lead on as usual; the rank button shows the ladder with no award.
        Play("call RankPanelLogic.Invoke_Return\ncall CharacterPanelLogic.Invoke_StartGame\nframes 2\ncall ItemBeginPanelLogic.Invoke_StartGame\nframes 20\n"
            + "call DeathControl.EnterDeath OBSTACLE\nframes 30\ncall MainPanelLogic.Invoke_ResurrectNo\nframes 70");
        coinsBefore = coins.CurrencyValue;
        Play("call FinishPanelLogic.Invoke_EnterRank\nframes 5");
        Assert.Equal(PANEL_NAME.RANK_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(coinsBefore, coins.CurrencyValue);
        Assert.Equal(gemsBefore + 5, gems.CurrencyValue);
        Assert.DoesNotContain(Engine.Errors, e => e.Contains("Exception"));
    }
}
