/*
 * Every test opens the hero panel after the tutorial with given gold and gem amounts, presses
 * buttons through Play scripts, and checks the labels and sprites in the show output and the
 * balances in CurrencyInfoMap. Restart checks what was saved. PGIAPManager keeps a list of
 * requested pay items and answers unpaid unless AnswerPaidForTest is set, which one test sets and
 * resets in a finally block.
 */
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using Xunit;

/// <summary>
/// The hero panel: browsing, activating and upgrading heroes, unlocking one, trying on and buying
/// outfits.
/// </summary>
public class HeroesTests : GameTest
{
    static int Gold => GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue;
    static int Gems => GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;

    /// <summary>
    /// UpdateGold and UpdateGem add to the balances, as the top-level test shows by adding 20000 to
    /// 400 and expecting 20400, so the arguments are the amounts the tests count from.
    /// </summary>
    void EnterHeroPanel(int _gold, int _gems)
    {
        FinishTutorial();
        GameRunningData.m_pIns.UpdateGold(_gold);
        GameRunningData.m_pIns.UpdateGem(_gems);
        Play("call InitPanelLogic.Invoke_EnterEndlessMode\nframes 5");
    }

    [Fact]
    public void TheHeroPanelBrowsesActivatesPreviewsTheFullLevelAndUpgradesForGold()
    {
        EnterHeroPanel(1200, 0);
        string screen = Play("call CharacterPanelLogic.Invoke_NextPresentShowRole\ncall CharacterPanelLogic.Invoke_ActiveCharacter\nshow");
        Assert.Contains("CharacterPanel/text_PanelUnlockCost label: 300", screen);
        Assert.Contains("CharacterPanel/SuitSECOND/suitSpr sprite: PandaCloth_B", screen);
        // Next shows Panada, with its unlock cost of 300; activating a hero that is still locked
        // leaves BHSon as the current hero.
        Assert.Equal(HeroType.BHSon, GameRunningData.m_pIns.CurHeroType);

        screen = Play("call CharacterPanelLogic.Invoke_LastPresentShowRole\ncall CharacterPanelLogic.Invoke_ActiveCharacter\ncall CharacterPanelLogic.Invoke_FullLevelBtn\nshow");
        // Back on BHSon, the full-level button starts a preview and its text sprite turns to
        // Text_Quxiao; the next script presses it again before upgrading.
        Assert.Contains("CharacterPanel/FullTxt sprite: Text_Quxiao", screen);
        Assert.Contains("CharacterPanel/SuitSECOND/suitSpr sprite: SonCloth_B", screen);

        screen = Play("call CharacterPanelLogic.Invoke_FullLevelBtn\ncall CharacterPanelLogic.Invoke_Upgrade\nframes 2\ncall UpgradePanelLogic.Invoke_UpgradeRole\nshow");
        Assert.Contains("UpgradePanel/RoleNameTxt label: 大头儿子", screen);
        Assert.Contains("UpgradePanel/LevelTxt label: Lv.2/30", screen);
        Assert.Contains("UpgradePanel/PriceTxt label: X1000", screen);
        // Going from level 1 to 2 costs 500 (the amount the short-of-gold tip names in a later
        // test): 1200 - 500 = 700 gold left, and the price shown is the next step, X1000.
        Assert.Equal(700, Gold);
    }

    [Fact]
    public void AHeroUnlockedWithCandyIsKeptAfterARestart()
    {
        EnterHeroPanel(0, 400);
        string screen = Play("call CharacterPanelLogic.Invoke_NextPresentShowRole\ncall CharacterPanelLogic.Invoke_StartGame\nshow");
        Assert.Contains("BuyNewHeroTip(Clone)/RoleNeedBuyCandyTxt label: x300", screen);

        screen = Play("call UnlockNewRoleTip.Invoke_BuyNewRoleEnough\nshow");
        Assert.Contains("UnlockSuccessTip(Clone)/unlockRoleNameTxt label: 熊猫嘟嘟", screen);
        // Panada costs 300 candy, paid in gems: 400 - 300 = 100.
        Assert.Equal(100, Gems);

        Restart();
        // Both the purchase and the switch to Panada must have been saved.
        Assert.Equal(HeroType.Panada, GameRunningData.m_pIns.CurHeroType);
        Assert.Equal(HERO_STATE.ACTIVE, GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.Panada].RoleRunningInfoObj.HeroState);
        // Entered from the menu, the panel shows the hero the run uses and the currencies.
        Assert.Contains("CharacterPanel/TotalGemsTxt label: 100\n", Play("call InitPanelLogic.Invoke_EnterEndlessMode\nframes 5\nshow"));
        Assert.Equal(HeroType.Panada, CharacterPanelLogic.m_pIns.PreSeeRoleType);
    }

    [Fact]
    public void TheRunsHeroWearsTheOutfitItsPlayerChoseAndABuyDressesOnlyThatHerosModel()
    {
        EnterHeroPanel(20000, 60);
        GameRunningData.m_pIns.UnlockAllHero();
        // BHSon's model object is kept to check that the first purchase does not dress it.
        GameObject son = RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel;
        // Bought for a hero that is not the one run (as the rank details offer it), then for the hero run.
        Play("call SuitCharacterPanel.ShowBuyNewSuitPop 8 SECOND\ncall BuyNewSuitTip.Invoke_BuyNewSuitBtn\ncall CharacterPanelLogic.Invoke_NextPresentShowRole\n"
            + "call SuitCharacterPanel.ShowBuyNewSuitPop 8 THIRD\ncall BuyNewSuitTip.Invoke_BuyNewSuitBtn");
        Assert.Equal(HeroType.Panada, GameRunningData.m_pIns.CurHeroType);
        // After Next, Panada is the current hero without any activate call, while BHSon's model
        // still wears FIRST after the purchase made through ShowBuyNewSuitPop 8 SECOND.
        Assert.Equal(CLOTH_INDEX_TYPE.FIRST, son.GetComponent<HeroSuitManager>().CurClothIndexType);
        Play("call CharacterPanelLogic.Invoke_StartGame\nframes 5\ncall ItemBeginPanelLogic.Invoke_StartGame\nframes 60");
        // The run started from the panel uses Panada's model, dressed in THIRD, the outfit bought
        // while Panada was shown.
        Assert.Equal(CLOTH_INDEX_TYPE.THIRD, RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<PandaSuitManager>().CurClothIndexType);

        Restart();
        StartEndlessRun();
        // A fresh run after the restart still dresses THIRD, so the worn outfit was saved.
        Assert.Equal(CLOTH_INDEX_TYPE.THIRD, RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<PandaSuitManager>().CurClothIndexType);
    }

    [Fact]
    public void TheShownHerosModelAskedForInLowerCaseIsKeptAndTheHeroesSwitch()
    {
        EnterHeroPanel(0, 0);
        GameRunningData.m_pIns.UnlockAllHero();
        GameObject son = RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel;
        // Asking for "bhson" in lower case must keep the current model, so switching to Panada and
        // back returns the original object, not a new one.
        RoleRunLogic.m_pIns.ModelLogicObj.InitRoleModel("bhson");
        Play("call CharacterPanelLogic.Invoke_NextPresentShowRole\ncall CharacterPanelLogic.Invoke_ActiveCharacter");
        Assert.StartsWith("PANADA", RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.name);
        Play("call CharacterPanelLogic.Invoke_LastPresentShowRole\ncall CharacterPanelLogic.Invoke_ActiveCharacter");
        Assert.Same(son, RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel);
    }

    [Fact]
    public void AnOutfitTriedOnAndBoughtStaysOwnedAndWornAfterARestart()
    {
        EnterHeroPanel(25000, 0);
        string screen = Play("call SuitButtonItem.Invoke_ClickSuitBtn\nshow");
        Assert.Contains("SuitPreviewLogic/SuitPriceTxt label: 20000", screen);
        // Clicking a suit button previews it: a price of 20000 and a Try tag on SECOND.
        Assert.Contains("CharacterPanel/SuitSECOND/tagSpr sprite: Icon_Try", screen);

        screen = Play("call SuitCharacterPanel.Invoke_CharacterPanelBuySuitBtn\ncall BuyNewSuitTip.Invoke_BuyNewSuitBtn\nshow");
        Assert.Contains("GetClothesSuccessPopTip(Clone)/clothNameTxt label: 大头儿子的超梦套装", screen);
        Assert.Contains("CharacterPanel/SuitSECOND/tagSpr sprite: Icon_On", screen);
        // 25000 - 20000 = 5000 gold after the purchase, and the tag changes from Try to On.
        Assert.Equal(5000, Gold);

        Restart();
        Assert.True(Singleton<SuitManager>.Instance.SuitIsUnlock(HeroType.BHSon, CLOTH_INDEX_TYPE.SECOND));
        Assert.Equal(CLOTH_INDEX_TYPE.SECOND, Singleton<SuitManager>.Instance.PreviewSuit(HeroType.BHSon));
    }

    [Fact]
    public void ShortOfCurrencyOrAtTheTopLevelNothingIsBoughtAndTheStoreAnswersUnpaid()
    {
        EnterHeroPanel(400, 50);
        // The list is cleared so the final check sees only the three pay requests this test makes.
        PGIAPManager.sharedInstance.RequestedItems.Clear();
        string screen = Play("call CharacterPanelLogic.Invoke_UpgradeAllByOneClick\ncall CharacterPanelLogic.Invoke_Upgrade\ncall UpgradePanelLogic.Invoke_UpgradeRole\nshow");
        Assert.Contains("NeedMoreCoinCandyTip(Clone)/tipTxt label: 金币不足500，是否用棒棒糖兑换金币", screen);
        // With 400 gold the 500 upgrade is refused with the exchange tip, and the level stays at
        // 1.
        Assert.Contains("UpgradePanel/LevelTxt label: Lv.1/30", screen);

        GameRunningData.m_pIns.CurHeroInfo.RoleRunningInfoObj.UpdateAndSavePropertyToFull(RolePropertyType.HP, 30);
        GameRunningData.m_pIns.UpdateGold(20000);
        Assert.Contains("UpgradePanel/PriceTxt label: 满级", Play("call UpgradePanelLogic.Invoke_UpgradeRole\nshow"));
        Assert.Contains("CharacterPanel/button_UpgradeTxt label: 角色信息", Play("call UpgradePanelLogic.Invoke_BringLastPanelIn\nshow"));
        // HP is raised to 30 of 30, so the panel shows the top level; the 20000 added gold stays
        // unspent: 400 + 20000 = 20400.
        Assert.Equal(20400, Gold);

        screen = Play("call CharacterPanelLogic.Invoke_NextPresentShowRole\ncall CharacterPanelLogic.Invoke_StartGame\nshow");
        Assert.Contains("BuyNewHeroTip(Clone)/CandyNotEnough2Role label: 棒棒糖不足，是否花费￥30 购买", screen);
        Play("call UnlockNewRoleTip.Invoke_BuyNewRoleNotEnough\ncall SuitCharacterPanel.ShowBuyNewSuitPop 1 THIRD\ncall BuyNewSuitTip.Invoke_BuyNewSuitBtn");
        Assert.Equal(HERO_STATE.NONE, GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.Panada].RoleRunningInfoObj.HeroState);
        Assert.False(Singleton<SuitManager>.Instance.SuitIsUnlock(HeroType.BHSon, CLOTH_INDEX_TYPE.THIRD));
        Assert.Equal(50, Gems);
        // With 50 gems neither the 300-candy Panada nor the outfit offered as 1 THIRD, checked as
        // BHSon's THIRD, is bought; the store answers unpaid, gems stay at 50, and the requests
        // are recorded in the order Item15, Item23, Item9.
        Assert.Equal(new[] { (int)PayType.Item15, (int)PayType.Item23, (int)PayType.Item9 }, PGIAPManager.sharedInstance.RequestedItems);
    }

    [Fact]
    public void ACandyTopUpForAnOutfitBuysTheOfferedTierAndThenTheOutfit()
    {
        EnterHeroPanel(0, 0);
        Assert.Contains("BuyNewSuitTip(Clone)/BuySuitNeedCandyToBuy label: 棒棒糖不足，是否花费￥30 购买", Play("call SuitCharacterPanel.ShowBuyNewSuitPop 7 FIFTH\nshow"));
        // AnswerPaidForTest is static, so it is reset in finally even if the buy throws; otherwise
        // later tests would get paid answers.
        PGIAPManager.AnswerPaidForTest = true;
        try
        {
            Play("call BuyNewSuitTip.Invoke_BuyNewSuitBtn");
        }
        finally
        {
            PGIAPManager.AnswerPaidForTest = false;
        }
        Assert.True(Singleton<SuitManager>.Instance.SuitIsUnlock(HeroType.IronFaceMan, CLOTH_INDEX_TYPE.FIFTH));
        // The first candy pack counts double: 2 x 250, less the outfit.
        Assert.Equal(500 - 200, Gems);
    }
}
