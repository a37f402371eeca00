using System.Collections.Generic;
using Xunit;

public class GameConfigTests : GameTest
{
    [Fact]
    public void LanguageIsStoredAndToldAndSettingsSurviveARestart()
    {
        GameConfig config = GameRunningData.m_pIns.GameConfigInfo;
        List<LANGUAGE_TYPE> told = new List<LANGUAGE_TYPE>();
        config.OnLanguageTypeChange += told.Add;
        config.SetLanguageType(LANGUAGE_TYPE.ENGLISH);
        config.SetLanguageType(LANGUAGE_TYPE.ENGLISH);
        SettingPanelLogic.m_pIns.Invoke_SetMusicState(true);
        SettingPanelLogic.m_pIns.Invoke_SetTutorialState(true);
        Assert.Equal(new[] { LANGUAGE_TYPE.ENGLISH }, told);

        Restart();
        GameConfig again = GameRunningData.m_pIns.GameConfigInfo;
        Assert.Equal(LANGUAGE_TYPE.ENGLISH, again.LanguageType);
        Assert.True(again.MusicState);
        Assert.False(again.SoundState);
        Assert.True(again.TutorialState);
    }
}
