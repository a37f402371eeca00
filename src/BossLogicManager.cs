using UnityEngine;

/// <summary>
/// The boss fight of a run. After Init the boss comes at once in a boss level, or once the hero
/// has run ENDLESS_BOSS_DISTANCE in other runs; it keeps BOSS_AHEAD units ahead of the hero while
/// the run goes. Weapons take its HP (a boss level's GoalValue, else ENDLESS_BOSS_HP); at 0 it is
/// beaten: one more kill, BOSS_COIN coins, and it leaves the road.
/// </summary>
public class BossLogicManager : MonoBehaviour
{
    public static BossLogicManager m_pIns = null;

    public const float BOSS_AHEAD = 30f;
    public const float ENDLESS_BOSS_DISTANCE = 1000f;
    public const int ENDLESS_BOSS_HP = 200;
    public const int BOSS_COIN = 100;

    // Set when the level chosen has a boss goal.
    public bool LevelHaveBoss;

    private float appearZ;
    private bool bShown;

    public BossLogic CurBossLogic
    {
        get;
        private set;
    }

    public class BossLogic
    {
        public int MaxHP
        {
            get;
            private set;
        }

        public int HP
        {
            get;
            private set;
        }

        public BossLogic(int _hp)
        {
            MaxHP = _hp;
            HP = _hp;
        }

        public bool IsDead
        {
            get { return HP <= 0; }
        }

        public void BeAttack(int _attack)
        {
            if (IsDead)
            {
                return;
            }
            HP = Mathf.Max(0, HP - _attack);
            BossViewLogic.m_pIns.ShowHP(HP, MaxHP);
            if (IsDead)
            {
                BossLogicManager.m_pIns.onBossDead();
            }
        }
    }

    void Awake()
    {
        m_pIns = this;
    }

    public void Init()
    {
        LevelBossManager.Instance.EndGame();
        int hp = ENDLESS_BOSS_HP;
        appearZ = RoleControl.m_pIns.transform.position.z + ENDLESS_BOSS_DISTANCE;
        if (LevelHaveBoss && Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            LevelConfig config = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
            hp = config.GoalValue;
            appearZ = RoleControl.m_pIns.transform.position.z;
        }
        CurBossLogic = new BossLogic(hp);
        bShown = false;
    }

    void Update()
    {
        if (CurBossLogic == null || CurBossLogic.IsDead || SpeedManager.m_pIns.IsPause)
        {
            return;
        }
        GameObject boss = LevelBossManager.Instance.BossObj;
        if (boss == null)
        {
            if (bShown)
            {
                // Taken off the road by the run's end: no boss until the next Init.
                CurBossLogic = null;
            }
            else if (RoleControl.m_pIns.transform.position.z >= appearZ)
            {
                bShown = true;
                LevelBossManager.Instance.ShowBoss(bossPos());
                BossViewLogic.m_pIns.ShowHP(CurBossLogic.HP, CurBossLogic.MaxHP);
            }
            return;
        }
        boss.transform.position = bossPos();
    }

    private Vector3 bossPos()
    {
        Vector3 heroPos = RoleControl.m_pIns.transform.position;
        return new Vector3(0, 0, heroPos.z + BOSS_AHEAD);
    }

    private void onBossDead()
    {
        CurStatistics statistics = RoleRunLogic.m_pIns.CurStatisticsInfo;
        statistics.MonsterKill++;
        statistics.Gold += BOSS_COIN;
        EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CRASHOBSTACLE, bossPos(), Quaternion.identity, true);
        LevelBossManager.Instance.EndGame();
        BossViewLogic.m_pIns.HideHP();
    }
}
