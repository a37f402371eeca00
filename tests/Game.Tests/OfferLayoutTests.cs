using System;
using System.Linq;
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using Xunit;

public class OfferLayoutTests : ServerTest
{
    // The game started with the server's clock at this day and hour.
    void StartAt(DayOfWeek _day, int _hour)
    {
        DateTime now = DateTime.Now;
        Server.ClockOffset = now.Date.AddDays(((int)_day - (int)now.DayOfWeek + 7) % 7).AddHours(_hour) - now;
        FinishTutorial();
        Restart();
        Play("frames 10\ncall InitPanelLogic.Invoke_CharacterPanel\nframes 3");
    }

    static RoleStrategyView HeroTipView() => Engine.SceneObjects.Select(o => o.GetComponent<RoleStrategyView>()).First(v => v != null);

    static bool Shown(Component _view, string _part) => _view.transform.Find(_part).gameObject.activeSelf;

    [Fact]
    public void OffersAreLaidOutAsTheServerSwitchesSay()
    {
        // Before 18:00 the server's pop window is the small billing: the special offer pops by itself.
        StartAt(DayOfWeek.Friday, 10);
        SpecialOfferPackageTip offer = PopPackageLogic.m_pIns.SpecialOfferPackageTipObj;
        Assert.True(offer.gameObject.activeSelf);
        Assert.True(Shown(offer, "nextTimeBtnObj"));
        Assert.False(Shown(offer, "closeBtnObj"));
        Play("call SpecialOfferPackageTip.Invoke_CloseSpecialOfferPackage");

        // On Fridays the gem-buy gift is strategy A with the finger.
        Assert.Contains("BuyNewHeroTip(Clone)/strategyBCBtnTxt label: 立即购买", Play("call CharacterPanelLogic.HandUnlockHero\nframes 1\nshow"));
        RoleStrategyView view = HeroTipView();
        Assert.Equal((true, false, false, true), (Shown(view, "strategyA"), Shown(view, "strategyB"), Shown(view, "strategyC"), Shown(view, "fingerAnim")));

        // After 18:00 the window is the big billing: no special offer; on Sundays no gift is on, and the
        // tip opened by hand shows A without the finger.
        StartAt(DayOfWeek.Sunday, 19);
        Assert.Null(UILogic.m_pIns.PopPackageRootTrans.Find("SpecialOffer_Package(Clone)"));
        Play("call CharacterPanelLogic.HandUnlockHero\nframes 1");
        view = HeroTipView();
        Assert.Equal((true, false, false, false), (Shown(view, "strategyA"), Shown(view, "strategyB"), Shown(view, "strategyC"), Shown(view, "fingerAnim")));
    }

    [Fact]
    public void OnFridayEveningTheHeroButtonOffersAHeroPackThatTheStoreLeavesUnpaid()
    {
        StartAt(DayOfWeek.Friday, 20);
        (string tip, string buy, int hero)[] packs =
        {
            ("MrRightPackageTip", "Invoke_BuyMrRightPackage", HeroType.BHFather),
            ("GoddesPackageTip", "Invoke_BuyGoddesPackage", HeroType.BHMother),
            ("IronFacePackageTip", "Invoke_BuyIronFacePackage", HeroType.IronFaceMan),
        };
        string screen = Play("show");
        (string tip, string buy, int hero) = packs.Single(p => screen.Contains("PopPackageRootTrans/" + p.tip + "(Clone)"));
        Assert.Contains("PopPackageRootTrans/FailurePayTip(Clone)", Play("call " + tip + "." + buy + "\nframes 1\nshow"));
        Assert.Equal(HERO_STATE.NONE, GameRunningData.m_pIns.LoadedHeroInfoMap[hero].RoleRunningInfoObj.HeroState);
    }
}
