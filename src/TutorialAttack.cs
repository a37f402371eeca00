/// <summary>
/// The attack part of the level-2 tutorial.
/// </summary>
public static class TutorialAttack
{
    /// <summary>
    /// Set by Level2Tutorial's step 1: from then on the player is taught to attack.
    /// </summary>
    public static bool AtkTutorialFlag;
}
