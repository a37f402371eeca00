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
    /// Distance run, coins, score, the lead over the NPC or the boss's HP taken, by the level's goal.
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
                case ExLevelGoalType.DISTANCE: return statistics.Length;
                case ExLevelGoalType.COIN: return statistics.Gold;
                case ExLevelGoalType.SCORE: return statistics.Score;
                case ExLevelGoalType.NPC: return npcLead();
                case ExLevelGoalType.BOSS: return bossDamage();
                default: return statistics.MonsterKill;
            }
        }
    }

    // How far the hero has run past the NPC runner, once it is on the road.
    private int npcLead()
    {
        LevelNPCLogic npc = Singleton<LevelNPCLogic>.Instance;
        return npc.NPCObj != null ? Mathf.Max(0, statistics.Length - (int)npc.Distance) : 0;
    }

    // The HP the boss of the run has lost.
    private int bossDamage()
    {
        BossLogicManager.BossLogic boss = BossLogicManager.m_pIns.CurBossLogic;
        return boss != null ? boss.MaxHP - boss.HP : 0;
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
