namespace GameLogicNew
{
    /// <summary>
    /// Values of RoleGiftManager's gift switches. NONE is 0, which compares with any of their enum
    /// types: the gift is off.
    /// </summary>
    public static class EnableRoleGiftType
    {
        public const int NONE = 0;
    }
}
