/*
 * Checks HeroSuit's owned and worn outfit flags, which combine CLOTH_INDEX_TYPE values as bits,
 * across a restart. It also checks that parking the mother's weapon during a run leaves her other
 * accessories visible once RoleControl re-initialises. UnlockOneSuit and DressOneSuit return the
 * suit, so the calls chain.
 */
using GameLogicNew.RoleLogicNew;
using Xunit;

public class HeroSuitTests : GameTest
{
    [Fact]
    public void UnlockedAndDressedSuitsSurviveARestart()
    {
        new HeroSuit(HeroType.BHMother).UnlockOneSuit(CLOTH_INDEX_TYPE.THIRD).DressOneSuit(CLOTH_INDEX_TYPE.THIRD);

        Restart();
        HeroSuit suit = new HeroSuit(HeroType.BHMother);
        // FIRST is owned from the start, so unlocking THIRD gives FIRST | THIRD.
        Assert.Equal(CLOTH_INDEX_TYPE.FIRST | CLOTH_INDEX_TYPE.THIRD, suit.AllClothInfo);
        Assert.Equal(CLOTH_INDEX_TYPE.THIRD, suit.NowDressSuit());
        Assert.Equal(CLOTH_INDEX_TYPE.FIRST, new HeroSuit(HeroType.Sugar).NowDressSuit());
    }

    [Fact]
    public void ALockedSuitIsNotWornUntilUnlocked()
    {
        HeroSuit suit = new HeroSuit(HeroType.BHSon).DressOneSuit(CLOTH_INDEX_TYPE.SECOND);
        // Dressing a slot that is still locked is ignored, and FIRST stays worn.
        Assert.Equal(CLOTH_INDEX_TYPE.FIRST, suit.NowDressSuit());
        suit.UnlockOneSuit(CLOTH_INDEX_TYPE.SECOND);
        // After the unlock, NowDressSuit returns the combined FIRST | SECOND value, not SECOND
        // alone.
        Assert.Equal(CLOTH_INDEX_TYPE.FIRST | CLOTH_INDEX_TYPE.SECOND, suit.NowDressSuit());
    }

    [Fact]
    public void TheMothersWeaponParkedAtItsRunSlotLeavesHerOtherAccessoriesOn()
    {
        FinishTutorial();
        new HeroSuit(HeroType.BHMother).UnlockOneSuit(CLOTH_INDEX_TYPE.FOURTH).DressOneSuit(CLOTH_INDEX_TYPE.FOURTH);
        GameRunningData.m_pIns.UnlockAllHero();
        GameRunningData.m_pIns.ActiveHero(HeroType.BHMother);
        StartEndlessRun();
        HeroSuitManager mother = RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>();
        // The run parks her weapon at its slot, then a new run dresses her again.
        mother.SetMotherWeaponPos(true, true);
        RoleControl.m_pIns.Init();
        // The first child of Pendent_Crown must still be active after Init.
        Assert.True(mother.HeroSuitRoot.Find(r => r.name == "Pendent_Crown").transform.GetChild(0).gameObject.activeSelf);
    }
}
