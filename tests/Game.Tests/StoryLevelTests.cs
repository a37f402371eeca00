using System.Linq;
using UnityEngine;
using Xunit;

public class StoryLevelTests : GameTest
{
    static TUTORIAL_STAGE stage => Singleton<TutorialControl>.Instance.TutorialProgress;

    // The dialog panel when it shows (DialogManager's one panel).
    static GameObject dialog => Engine.SceneObjects.FirstOrDefault(g => g.activeInHierarchy && g.transform.parent == DialogManager.m_pIns.transform
        && g.transform.Find("Mask") != null);

    // Taps the dialog's mask (once more while the text is typing, which shows it all), which goes on
    // with the step of the tutorial that opened it (expected, when given); returns the text shown.
    static string tap(string _tutorial = null)
    {
        Play("frames 2");
        UIButton mask = dialog.transform.Find("Mask").GetComponent<UIButton>();
        if (_tutorial != null)
            Assert.Equal(_tutorial, mask.onClick[0].target.GetType().Name);
        if (!UIDialogShow.m_pIns.ShowOver)
            mask.OnClick();
        string text = dialog.transform.Find("Content").GetComponent<UILabel>().text;
        mask.OnClick();
        Play("frames 2");
        return text;
    }

    // Plays the level until its goal is met, taking the tutorial's dialogs and free revives on the way
    // (throwing all along when asked).
    static void playLevel(bool _throw = false)
    {
        for (int i = 0; i < 200; i++)
        {
            Play("frames 10");
            if (UILogic.m_pIns.CurPanelName != PANEL_NAME.MAIN_PANEL) break;
            if (!GameUIController.m_pIns.m_PauseGame)
            {
                if (_throw) Play("call TouchScreenInput.OnTap");
                continue;
            }
            if (dialog != null) tap();
            if (MainPanelLogic.m_pIns.ResurrectTipObj.activeInHierarchy) Play("call MainPanelLogic.Invoke_ResurrectYesGoOn");
        }
        Assert.Equal(PANEL_NAME.FINISH_PANEL, UILogic.m_pIns.CurPanelName);
    }

    // Plays until a chest monster is on the road and the run pauses for the tutorial's dialog.
    static void meetMonster()
    {
        for (int i = 0; i < 100 && ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic == null; i++)
            Play("frames 5");
        Assert.True(GameUIController.m_pIns.m_PauseGame);
    }

    // Swipes into the chest monster's lane and taps (throws); the monster falls and the run pauses.
    static void shootMonster()
    {
        float x = ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.LaneX;
        while (RoleControl.m_pIns.CurLane * RoleControl.LANE_WIDTH != x)
            Play("call TouchScreenInput.OnSwipe" + (x < RoleControl.m_pIns.CurLane * RoleControl.LANE_WIDTH ? "Left" : "Right") + "\nframes 5");
        Play("call TouchScreenInput.OnTap\nframes 45");
        Assert.True(GameUIController.m_pIns.m_PauseGame);
    }

    static void startLevel(int _level) =>
        Play("call LevelChoicePanelLogic.Invoke_ChooseLevel " + _level + "\ncall GameUIController.Invoke_StartLevelGame\nframes 10");

    [Fact]
    public void ANewPlayerGoesThroughTheStoryAndTheTutorialLevelsToTheNormalGame()
    {
        Play("frames 5\ncall InitPanelLogic.Invoke_CharacterPanel");
        Assert.Equal("大头，你的作业又没写完吧？", tap("LevelStoryTutorial"));
        tap("LevelStoryTutorial");
        tap("LevelStoryTutorial");
        Assert.True(Singleton<GameModeControl>.Instance.IsInLevelMode());
        Assert.Equal(1, Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        for (int step = 3; step < 6; step++)
            tap("LevelStoryTutorial");
        Assert.Equal(TUTORIAL_STAGE.LV_1, stage);
        Assert.Equal(0, LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_1).DialogIndex);
        // The camera's start is over, and the run stays paused until the tutorial's step 2.
        float z = RoleControl.m_pIns.transform.position.z;
        Play("frames 120");
        Assert.True(GameUIController.m_pIns.m_PauseGame && dialog != null);
        Assert.Equal(z, RoleControl.m_pIns.transform.position.z);
        playLevel();
        Assert.True(Singleton<LevelStoryManager>.Instance.IsLevelPlayed(1));
        Assert.Equal(2, Singleton<LevelFinishLogic>.Instance.OpenedLevel);
        Assert.Equal(TUTORIAL_STAGE.LV_2, stage);

        // Back on the menu the upgrade steps lead through the hero's and the power-ups' upgrades.
        Play("call FinishPanelLogic.Invoke_Return\nframes 5\ncall InitPanelLogic.Invoke_CharacterPanel\nframes 5");
        tap("Level2Tutorial");
        Play("call CharacterPanelLogic.Invoke_Upgrade\nframes 5");
        tap("Level2Tutorial");
        Play("call UpgradePanelLogic.Invoke_BringLastPanelIn\nframes 5\ncall CharacterPanelLogic.Invoke_Powerups\nframes 5");
        tap("Level2Tutorial");
        foreach (int item in new[] { GameLogicNew.ItemLogic.ItemType.ICPMagnet, GameLogicNew.ItemLogic.ItemType.IBPlane })
            Engine.SceneObjects.Select(g => g.GetComponent<UpgradeItemInShop>()).First(u => u != null && u.CurItemType == item).Invoke_UpgradeItem();
        tap("Level2Tutorial");
        Play("call PowerupsPanelLogic.Invoke_Return\nframes 5\ncall CharacterPanelLogic.Invoke_StartGame\nframes 5");
        Play("call LevelChoicePanelLogic.Invoke_ChooseLevel 3");
        Assert.Equal(2, Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        startLevel(2);
        Assert.Equal(2, Singleton<LevelRoadConfigManager>.Instance.CurLevelId);

        // The first chest monster comes in the hero's lane: a finger asks for a tap, the hero kicks
        // after the son's line, the monster's fall brings the prop hint, then the run goes on (its
        // coins meet the goal).
        Play("frames 100\ncall TouchScreenInput.OnSwipeLeft");
        meetMonster();
        Assert.Equal("怪兽来了，点这里踢飞它！", tap("Level2Tutorial"));
        Assert.True(DialogManager.m_pIns.IsFingerAnimShow && dialog == null);
        Play("call TouchScreenInput.OnTap");
        Assert.Equal("看我把怪兽都踢飞！", tap("Level2Tutorial"));
        Assert.False(GameUIController.m_pIns.m_PauseGame);
        Play("frames 45");
        Assert.Equal("捡到道具别忘了用，跑得更远！", tap("Level2Tutorial"));
        tap("Level2Tutorial");
        playLevel();
        tap("Level3Tutorial");
        Assert.Equal(TUTORIAL_STAGE.LV_5, stage);

        // The next level opens with Level5Tutorial's intro and ends the tutorial.
        Play("call FinishPanelLogic.Invoke_Return\nframes 5\ncall CharacterPanelLogic.Invoke_StartGame\nframes 5");
        startLevel(1);
        tap("Level5Tutorial");
        tap("Level5Tutorial");
        meetMonster();
        Assert.Equal("宝箱怪出现了！", tap("Level5Tutorial"));
        shootMonster();
        Assert.Equal("最好的宝贝在这里！", tap("Level5Tutorial"));
        tap("Level5Tutorial");
        Assert.False(GameUIController.m_pIns.m_PauseGame);
        playLevel();
        for (int step = 6; step < 9; step++)
            tap("Level5Tutorial");
        Assert.Equal(TUTORIAL_STAGE.FINISH, stage);
        Assert.False(Singleton<TutorialControl>.Instance.IsTutorialEnable);
        Restart();
        Play("frames 5\ncall InitPanelLogic.Invoke_CharacterPanel\nframes 5");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
    }

    [Fact]
    public void ALevelsStoryPlaysOnceAtItsStartAndTheRunBeginsAfterIt()
    {
        FinishTutorial();
        for (int time = 0; time < 2; time++)
        {
            Restart();
            Play("frames 5\ncall InitPanelLogic.Invoke_CharacterPanel\nframes 5\ncall CharacterPanelLogic.Invoke_StartGame\nframes 5");
            startLevel(1);
            Play("frames 120");
            if (time == 0)
            {
                Assert.True(GameUIController.m_pIns.m_PauseGame);
                Assert.Equal("大头，你的作业又没写完吧？", tap("LevelStory"));
                tap("LevelStory");
                Assert.Equal("那就跑快点，别让妈妈等太久。", tap("LevelStory"));
                Assert.Null(dialog);
                Play("frames 120");
            }
            Assert.Null(dialog);
            Assert.False(GameUIController.m_pIns.m_PauseGame);
        }
        Assert.True(Singleton<LevelStoryManager>.Instance.IsLevelPlayed(1));
    }

    [Fact]
    public void TheNpcAndBossLevelsEndWhenTheirGoalIsMetAndFailOnADeathWithoutRevive()
    {
        FinishTutorial();
        LocalInfoLogic.m_pIns.SetInt("OpenedLevel", 4);
        LocalInfoLogic.m_pIns.SetInt("ReviveCount4Tutorial", 1);
        // The level choice shows with the highest opened level chosen, so Start needs no pick.
        string start = "call CharacterPanelLogic.Invoke_StartGame\nframes 5\ncall GameUIController.Invoke_StartLevelGame\nframes 10";
        Play("frames 5\ncall InitPanelLogic.Invoke_CharacterPanel\nframes 5\n" + start);
        Assert.Equal(4, Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        for (int i = 0; i < 30 && !MainPanelLogic.m_pIns.ResurrectTipObj.activeInHierarchy; i++)
            Play("frames 10");
        Play("call MainPanelLogic.Invoke_ResurrectNo\nframes 5");
        Assert.Equal(PANEL_NAME.FINISH_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(4, Singleton<LevelFinishLogic>.Instance.OpenedLevel);

        // Level 4 ends with the NPC runner overtaken by the goal's lead, level 5 with the boss beaten.
        Play("call FinishPanelLogic.Invoke_Return\nframes 5\n" + start);
        Assert.Equal("0/50", LevelStatistic.m_pIns.GoalLabel.text);
        playLevel();
        Assert.Equal(5, Singleton<LevelFinishLogic>.Instance.OpenedLevel);
        Play("call FinishPanelLogic.Invoke_Return\nframes 5\n" + start);
        Assert.Equal(5, Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        playLevel(true);
        Assert.Equal("300/300", LevelStatistic.m_pIns.GoalLabel.text);
        Assert.Equal(6, Singleton<LevelFinishLogic>.Instance.OpenedLevel);
        // A throw knocked down in the frame it was thrown has its HP bar already.
        Assert.DoesNotContain(Engine.Errors, e => e.Contains("Exception"));
    }
}
