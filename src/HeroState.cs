namespace GameLogicNew.RoleLogicNew
{
    /// <summary>
    /// HERO_STATE under the name the powerups panel uses: Unlocked is a hero not unlocked yet.
    /// </summary>
    public static class HeroState
    {
        public const HERO_STATE Unlocked = HERO_STATE.UNLOCK;
    }
}
