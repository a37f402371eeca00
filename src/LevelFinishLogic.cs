/// <summary>
/// The goal of the level being played, from its row of CSV/LevelConfig: which goal and its target.
/// </summary>
public class LevelFinishLogic
{
    public int GoalType
    {
        get;
        private set;
    }

    public int GoalValue
    {
        get;
        private set;
    }

    /// <summary>
    /// Reads the goal of LevelRoadConfigManager's current level; a level without a row has none (0).
    /// </summary>
    public void InitLevelInfo()
    {
        LevelConfig config = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        GoalType = config != null ? config.MajorGoal : 0;
        GoalValue = config != null ? config.GoalValue : 0;
    }
}
