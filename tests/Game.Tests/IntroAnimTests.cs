/*
 * Plays the menu opening with sound on for 120 frames and checks that the logo, tiger and tomato
 * animations and their sounds are running. It then shows and hides the finger hint through
 * FingerRootManager and confirms that the init panel is still the current panel.
 */
using UnityEngine;
using Xunit;

public class IntroAnimTests : GameTest
{
    [Fact]
    public void TheLogoIntroAndTheFingerHintsPlayAndEndInTheMenu()
    {
        Play("call SettingPanelLogic.Invoke_SetSoundState true\nframes 120");
        InitPanelLogic menu = InitPanelLogic.m_pIns;
        IniAnimLogic logo = menu.startAnim.GetComponent<IniAnimLogic>();
        Assert.True(menu.startAnim.IsPlaying("LogoInitAnim_ROLL"));
        Assert.True(logo.TigerAnim.IsPlaying("InitTigerAnim1"));
        Assert.True(logo.TomatoesAnim.IsPlaying("InitTomatoesAnim1"));
        Assert.Subset(new System.Collections.Generic.HashSet<string> { "LOGO", "Tiger", "Suger", "hand" }, SoundController.m_pIns.PlayingSounds);

        FingerRootManager fingers = menu.GetComponent<FingerRootManager>();
        Assert.False(fingers.IsFingerShowing);
        Play("call FingerRootManager.ShowFinger 2\nframes 5");
        Assert.True(fingers.IsFingerShowing);
        // Showing the hint also adds the menu's fingerRootAnim object to PopPackageLogic's package
        // object list.
        Assert.Contains(menu.transform.Find("fingerRootAnim").gameObject, PopPackageLogic.m_pIns.AllPackageParObjLst);
        Play("call FingerRootManager.HideFinger");
        Assert.False(fingers.IsFingerShowing);
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
    }
}
