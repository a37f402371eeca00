/// <summary>
/// The main goal of a level (LevelConfig.MajorGoal, column MajorGoal of CSV/LevelConfig) and the
/// tests on it.
/// </summary>
public static class ExLevelGoalType
{
    // Run GoalValue units.
    public const int DISTANCE = 1;
    // Collect GoalValue coins.
    public const int COIN = 2;
    // Reach a score of GoalValue.
    public const int SCORE = 3;
    // Overtake the level's NPC runner (CSV/LevelNPCConfig) and lead it by GoalValue units.
    public const int NPC = 4;
    // Beat the level's boss (its HP is GoalValue).
    public const int BOSS = 5;

    public static bool IsBoss(int _goal)
    {
        return _goal == BOSS;
    }

    public static bool IsNpc(int _goal)
    {
        return _goal == NPC;
    }
}
