using System.Collections.Generic;
using Xunit;

public class GameConfigTests : GameTest
{
    [Fact]
    public void LanguageIsStoredAndToldAndSwitchesSurviveARestart()
    {
        GameConfig config = new GameConfig();
        List<LANGUAGE_TYPE> told = new List<LANGUAGE_TYPE>();
        config.OnLanguageTypeChange += told.Add;
        config.SetLanguageType(LANGUAGE_TYPE.ENGLISH);
        config.SetLanguageType(LANGUAGE_TYPE.ENGLISH);
        config.SetMusicState(true);
        config.SetTutorialState(true);

        Restart();
        Assert.Equal(new[] { LANGUAGE_TYPE.ENGLISH }, told);
        Assert.Equal("ENGLISH", LocalInfoLogic.m_pIns.GetString("LanguageType", ""));
        GameConfig again = new GameConfig(_musicState: false, _soundState: true);
        Assert.True(again.MusicState);
        Assert.True(again.SoundState);
        Assert.True(again.TutorialState);
    }
}
