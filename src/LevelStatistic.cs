using UnityEngine;

/// <summary>
/// The level run's figures: the extra items bought for it (extra HP, coins, score) and the goal's
/// progress from the run's statistics, shown on GoalLabel as "progress/target".
/// </summary>
public class LevelStatistic : MonoBehaviour
{
    public static LevelStatistic m_pIns = null;

    public UILabel GoalLabel;

    public bool UseExHP;
    public bool UseExCoin;
    public bool UseExScore;

    private int levelId;
    private CurStatistics statistics;
    private LevelConfig levelConfig;

    void Awake()
    {
        m_pIns = this;
    }

    public int LevelId
    {
        get { return levelId; }
    }

    public void InitLevelInfo(int _levelId, CurStatistics _statistics)
    {
        levelId = _levelId;
        statistics = _statistics;
        levelConfig = Singleton<BoxContentManager>.Instance.GetLevelInfo(_levelId);
        showGoal();
    }

    /// <summary>
    /// Distance run, coins, score or kills, by the level's goal.
    /// </summary>
    public int GoalProgress
    {
        get
        {
            if (statistics == null || levelConfig == null)
            {
                return 0;
            }
            switch (levelConfig.MajorGoal)
            {
                case ExLevelGoalType.DISTANCE: return (int)statistics.Length;
                case ExLevelGoalType.COIN: return statistics.Gold;
                case ExLevelGoalType.SCORE: return statistics.Score;
                default: return statistics.MonsterKill;
            }
        }
    }

    /// <summary>
    /// The goal of the level being run is met.
    /// </summary>
    public bool IsGoalReached
    {
        get { return levelConfig != null && GoalProgress >= levelConfig.GoalValue; }
    }

    /// <summary>
    /// A level run that meets its goal is finished.
    /// </summary>
    void Update()
    {
        showGoal();
        if (Singleton<GameModeControl>.Instance.IsInLevelMode() && !GameUIController.m_pIns.m_PauseGame && IsGoalReached)
        {
            Singleton<LevelFinishLogic>.Instance.FinishLevel(levelId);
        }
    }

    private void showGoal()
    {
        if (levelConfig != null)
        {
            GoalLabel.text = GoalProgress + "/" + levelConfig.GoalValue;
        }
    }
}
