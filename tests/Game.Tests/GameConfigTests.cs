/*
 * Checks that GameConfig keeps the language, music and tutorial switches through a restart and
 * raises OnLanguageTypeChange only when the language really changes. It also checks that the
 * tutorial switch and TutorialControl.IsTutorialEnable follow each other both ways, including
 * finishing the tutorial turning the switch off.
 */
using System.Collections.Generic;
using Xunit;

public class GameConfigTests : GameTest
{
    [Fact]
    public void LanguageIsStoredAndToldAndSettingsSurviveARestartAndTheTutorialSwitchIsTheTutorials()
    {
        GameConfig config = GameRunningData.m_pIns.GameConfigInfo;
        Assert.True(config.TutorialState);
        List<LANGUAGE_TYPE> told = new List<LANGUAGE_TYPE>();
        config.OnLanguageTypeChange += told.Add;
        config.SetLanguageType(LANGUAGE_TYPE.ENGLISH);
        // Setting the same language a second time must not notify again, which the single-item
        // list checked below confirms.
        config.SetLanguageType(LANGUAGE_TYPE.ENGLISH);
        SettingPanelLogic.m_pIns.Invoke_SetMusicState(true);
        SettingPanelLogic.m_pIns.Invoke_SetTutorialState(false);
        Assert.False(Singleton<TutorialControl>.Instance.IsTutorialEnable);
        Assert.Equal(new[] { LANGUAGE_TYPE.ENGLISH }, told);

        Restart();
        GameConfig again = GameRunningData.m_pIns.GameConfigInfo;
        Assert.Equal(LANGUAGE_TYPE.ENGLISH, again.LanguageType);
        Assert.True(again.MusicState);
        // Sound was never switched on here and reads false, while music, set on, reads true.
        Assert.False(again.SoundState);
        Assert.False(again.TutorialState);

        // Switched on again, the tutorial runs until it is finished, which turns the switch off.
        SettingPanelLogic.m_pIns.Invoke_SetTutorialState(true);
        Assert.True(Singleton<TutorialControl>.Instance.IsTutorialEnable);
        Singleton<TutorialControl>.Instance.SwitchTutorialProgress(TUTORIAL_STAGE.FINISH);
        Assert.False(again.TutorialState);
    }
}
