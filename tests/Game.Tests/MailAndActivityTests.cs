/*
 * Follows a save with no account. Entering rank mode opens registration, registering brings one
 * new mail, taking its award twice adds its 10 gems only once, and the activity center, the
 * limited-activity tip and the complaint tip then open from the menu.
 */
using UnityEngine;
using Xunit;

public class MailAndActivityTests : ServerTest
{
    static int Gems => GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;

    [Fact]
    public void WithoutAnAccountTheMenuRegistersThenMailGivesItsAwardOnceAndTheActivityPanelsShow()
    {
        FinishTutorial();
        Engine.Frames(2);
        Assert.Contains("RegistPanel/TitleTxt label: 加入大奖赛", Play("call InitPanelLogic.Invoke_EnterRankModel\nframes 3\nshow"));
        Play("call RegistPanel.Invoke_Regist\nframes 3\ncall RankPanel.Invoke_Return\nframes 3");
        Assert.True(UserAccount.Instance.IsRegisted);
        Assert.Contains("InitPanel/mailNewCountTxt label: 1", Play("show"));

        int gems = Gems;
        // The award is accepted twice in one script; the single +10 checked below shows the second
        // accept adds nothing.
        string screen = Play("call InitPanelLogic.Invoke_OpenMailPanel\nframes 2\ncall MailPanelLogic.Invoke_AcceptMailAward\nframes 3\n"
            + "call MailPanelLogic.Invoke_AcceptMailAward\nframes 3\nshow");
        Assert.Contains("MailPanel/MailLstTxt label: 欢迎加入: 欢迎来到游戏，送上一份见面礼！  棒棒糖x10  已领取", screen);
        Assert.Equal(gems + 10, Gems);

        screen = Play("call MailPanelLogic.Invoke_BringLastPanelIn\nframes 3\ncall InitPanelLogic.Invoke_EnterActivityCenter\nframes 3\nshow");
        Assert.Contains("ActivityCenterPanel/uiGridObj/Activity1 sprite: Activity_1", screen);
        screen = Play("call UILogic.BringLastPanelIn\nframes 3\ncall InitPanelLogic.Invoke_OpenLimitActivityIntro\n"
            + "call InitPanelLogic.Invoke_ShowComplainTip\nframes 2\nshow");
        Assert.Contains("LimitActivityTip(Clone)/activityLstTxt label: ", screen);
        // Once the mail's award has been taken, the menu no longer lists the new-mail counter.
        Assert.DoesNotContain("mailNewCountTxt", screen);
        Assert.NotNull(GameObject.Find("ComplainTip(Clone)"));
    }
}
