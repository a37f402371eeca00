namespace GameLogicNew.RoleLogicNew
{
    /// <summary>
    /// Whether the player owns a hero. The code names the not-owned state NONE, LOCKED and UNLOCK
    /// (not unlocked yet); ACTIVE is owned.
    /// </summary>
    public enum HERO_STATE
    {
        NONE = 0,
        LOCKED = NONE,
        UNLOCK = NONE,
        ACTIVE = 1,
    }
}
