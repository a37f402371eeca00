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

    /// <summary>
    /// The highest level the player may choose: one past the last finished ("OpenedLevel").
    /// </summary>
    public int OpenedLevel
    {
        get { return LocalInfoLogic.m_pIns.GetInt("OpenedLevel", 1); }
    }

    /// <summary>
    /// The level is won: the run stops and is scored, the level is recorded as played, the next
    /// one opens, the tutorial hears of it and the results come in.
    /// </summary>
    public void FinishLevel(int _levelId)
    {
        GameUIController.m_pIns.PauseGame(true);
        GameUIController.m_pIns.ComputeScore(true);
        Singleton<LevelStoryManager>.Instance.RecordPlay(_levelId);
        if (OpenedLevel <= _levelId)
        {
            LocalInfoLogic.m_pIns.SetInt("OpenedLevel", _levelId + 1);
        }
        TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.LEVEL_FINISH);
        GameUIController.m_pIns.RealDeath();
    }
}
