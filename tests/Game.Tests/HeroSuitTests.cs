using Xunit;

public class HeroSuitTests : GameTest
{
    [Fact]
    public void UnlockedAndDressedSuitsSurviveARestart()
    {
        new HeroSuit(3).UnlockOneSuit(CLOTH_INDEX_TYPE.THIRD).DressOneSuit(CLOTH_INDEX_TYPE.THIRD);

        Restart();
        HeroSuit suit = new HeroSuit(3);
        Assert.Equal(CLOTH_INDEX_TYPE.FIRST | CLOTH_INDEX_TYPE.THIRD, suit.AllClothInfo);
        Assert.Equal(CLOTH_INDEX_TYPE.THIRD, suit.NowDressSuit());
        Assert.Equal(CLOTH_INDEX_TYPE.FIRST, new HeroSuit(4).NowDressSuit());
    }

    [Fact]
    public void ALockedSuitIsNotWornUntilUnlocked()
    {
        HeroSuit suit = new HeroSuit(1).DressOneSuit(CLOTH_INDEX_TYPE.SECOND);
        Assert.Equal(CLOTH_INDEX_TYPE.FIRST, suit.NowDressSuit());
        suit.UnlockOneSuit(CLOTH_INDEX_TYPE.SECOND);
        Assert.Equal(CLOTH_INDEX_TYPE.FIRST | CLOTH_INDEX_TYPE.SECOND, suit.NowDressSuit());
    }
}
