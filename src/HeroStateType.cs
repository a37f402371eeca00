namespace GameLogicNew.RoleLogicNew
{
    /// <summary>
    /// HERO_STATE under the name the init panel uses: NOT_ACTIVED is a hero not owned yet.
    /// </summary>
    public static class HeroStateType
    {
        public const HERO_STATE NOT_ACTIVED = HERO_STATE.NONE;
    }
}
