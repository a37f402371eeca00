using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The boss fight of a run. After Init the boss comes at once in a boss level, or once the hero
/// has run ENDLESS_BOSS_DISTANCE in other runs; it keeps BOSS_AHEAD units ahead of the hero while
/// the run goes and every THROW_INTERVAL seconds throws a BossWeapon down the hero's lane (a hit
/// costs the hero a HP; the hero's weapon knocks it down). Weapons take its HP (a boss level's
/// GoalValue, else ENDLESS_BOSS_HP); at 0 it is beaten: one more kill, BOSS_COIN coins, and it
/// leaves the road with what it threw.
/// </summary>
public class BossLogicManager : MonoBehaviour
{
    public static BossLogicManager m_pIns = null;

    public const float BOSS_AHEAD = 30f;
    public const float ENDLESS_BOSS_DISTANCE = 1000f;
    public const int ENDLESS_BOSS_HP = 200;
    public const int BOSS_COIN = 100;

    // What the boss throws: a box of THROWN_HP at the height of the hero's weapon, flying
    // THROWN_SPEED units a second toward the hero, taken off THROWN_BEHIND units behind the hero.
    public const string THROWN_PATH = "Prefabs/BossWeapon";
    public const float THROW_INTERVAL = 3f;
    public const float THROWN_SPEED = 10f;
    public const float THROWN_BEHIND = 10f;
    public const int THROWN_HP = 100;

    // Set when the level chosen has a boss goal.
    public bool LevelHaveBoss;

    private float appearZ;
    private bool bShown;
    private float throwTimer;
    private List<GameObject> thrownLst = new List<GameObject>();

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
        EndFight();
        int hp = ENDLESS_BOSS_HP;
        appearZ = RoleControl.m_pIns.transform.position.z + ENDLESS_BOSS_DISTANCE;
        if (LevelHaveBoss && Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            LevelConfig config = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
            hp = config.GoalValue;
            appearZ = RoleControl.m_pIns.transform.position.z;
        }
        CurBossLogic = new BossLogic(hp);
    }

    /// <summary>
    /// No boss fight: a boss left from an earlier run goes, with what it threw.
    /// </summary>
    public void EndFight()
    {
        LevelBossManager.Instance.EndGame();
        CurBossLogic = null;
        bShown = false;
        throwTimer = 0;
        clearThrown();
        BossViewLogic.m_pIns.HideHP();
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
                EndFight();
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
        throwTimer += Time.deltaTime;
        if (throwTimer >= THROW_INTERVAL)
        {
            throwTimer = 0;
            throwAtHero(boss.transform.position.z - LevelBossManager.BOSS_SIZE.z);
        }
        moveThrown();
    }

    private void throwAtHero(float _z)
    {
        GameObject thrown = Instantiate(Resources.Load<GameObject>(THROWN_PATH));
        thrown.tag = CommonStr.Instance.BossWeaponStr;
        thrown.transform.position = new Vector3(RoleControl.m_pIns.CurLane * RoleControl.LANE_WIDTH, RoleControl.WEAPON_HAND.y, _z);
        thrown.AddComponent<BoxCollider>();
        thrown.AddComponent<CanBeAttacked>().HPValue = THROWN_HP;
        thrownLst.Add(thrown);
    }

    /// <summary>
    /// What was knocked down or is left behind the hero goes.
    /// </summary>
    private void moveThrown()
    {
        float behindZ = RoleControl.m_pIns.transform.position.z - THROWN_BEHIND;
        for (int i = thrownLst.Count - 1; i >= 0; i--)
        {
            GameObject thrown = thrownLst[i];
            thrown.transform.position += Vector3.back * THROWN_SPEED * Time.deltaTime;
            if (!thrown.activeSelf || thrown.transform.position.z < behindZ)
            {
                Destroy(thrown);
                thrownLst.RemoveAt(i);
            }
        }
    }

    private void clearThrown()
    {
        foreach (GameObject thrown in thrownLst)
        {
            Destroy(thrown);
        }
        thrownLst.Clear();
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
        clearThrown();
    }
}
