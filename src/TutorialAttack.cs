/// <summary>
/// The attack part of the level-2 tutorial.
/// </summary>
public static class TutorialAttack
{
    private static bool atkTutorialFlag;

    /// <summary>
    /// Set by Level2Tutorial's step 1: the run paused for the first chest monster goes on and the
    /// hero throws the kick the step-0 finger asked for. From then on the player attacks alone.
    /// </summary>
    public static bool AtkTutorialFlag
    {
        get { return atkTutorialFlag; }
        set
        {
            atkTutorialFlag = value;
            if (value)
            {
                GameUIController.m_pIns.PauseGame(false);
                RoleControl.m_pIns.Throw();
            }
        }
    }
}
