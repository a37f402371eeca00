namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// How a progress timer runs: ONCE counts down one time.
    /// </summary>
    public enum DRIVE_TYPE
    {
        ONCE,
    }
}
