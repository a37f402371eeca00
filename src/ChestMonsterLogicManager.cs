using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chest monsters during a run. After SomeInit, every APPEAR_DISTANCE units one of the monsters not
/// kept out (drawn at random) runs MONSTER_AHEAD units ahead of the hero in a random lane
/// (Prefabs/ChestMonster, tag Monster, a solid box) for MONSTER_STAY seconds of running, then
/// escapes. Weapons take its HP; at 0 it drops its coins and counts as a kill.
/// </summary>
public class ChestMonsterLogicManager : MonoBehaviour
{
    public static ChestMonsterLogicManager m_pIns = null;

    public const string MONSTER_PATH = "Prefabs/ChestMonster";
    public const float APPEAR_DISTANCE = 60f;
    public const float MONSTER_AHEAD = 25f;
    public const float MONSTER_STAY = 10f;
    public const float LANE_X = 2f;
    public static readonly Vector3 MONSTER_SIZE = new Vector3(1.6f, 2f, 1.6f);

    private List<ChestMonsterInfo> candidateLst = new List<ChestMonsterInfo>();
    private bool bPause;
    private float nextAppearZ;

    public ChestMonsterLogic CurChestMonsterLogic
    {
        get;
        private set;
    }

    public class ChestMonsterLogic
    {
        public ChestMonsterInfo Info;
        public GameObject MonsterObj;
        public float LaneX;
        public float StayTime;
        public int HP;

        public void BeAttack(int _attack)
        {
            if (HP <= 0)
            {
                return;
            }
            HP = Mathf.Max(0, HP - _attack);
            if (HP == 0)
            {
                ChestMonsterLogicManager.m_pIns.onMonsterDead(this);
            }
        }
    }

    void Awake()
    {
        m_pIns = this;
    }

    public void PauseGame(bool _bPause)
    {
        bPause = _bPause;
    }

    /// <summary>
    /// The monsters whose ids are in _excludeIdLst stay away this run.
    /// </summary>
    public void SomeInit(List<int> _excludeIdLst)
    {
        candidateLst.Clear();
        foreach (KeyValuePair<int, ChestMonsterInfo> pair in Singleton<ChestMonsterManager>.Instance.ChestMonsterConfig.ChestMonsterInfoMap)
        {
            if (!_excludeIdLst.Contains(pair.Key))
            {
                candidateLst.Add(pair.Value);
            }
        }
        nextAppearZ = RoleControl.m_pIns.transform.position.z + APPEAR_DISTANCE;
    }

    /// <summary>
    /// The monster on the road leaves and none comes until SomeInit.
    /// </summary>
    public void Reset()
    {
        removeMonster();
        candidateLst.Clear();
    }

    void Update()
    {
        if (bPause || candidateLst.Count == 0)
        {
            return;
        }
        float heroZ = RoleControl.m_pIns.transform.position.z;
        if (CurChestMonsterLogic == null)
        {
            if (heroZ >= nextAppearZ)
            {
                appear(heroZ);
            }
            return;
        }
        CurChestMonsterLogic.StayTime -= Time.deltaTime;
        if (CurChestMonsterLogic.StayTime <= 0)
        {
            // Escaped with its chest.
            removeMonster();
            TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.MONSTER_ESCAPE);
            return;
        }
        CurChestMonsterLogic.MonsterObj.transform.position = new Vector3(CurChestMonsterLogic.LaneX, 0, heroZ + MONSTER_AHEAD);
    }

    private void appear(float _heroZ)
    {
        ChestMonsterLogic logic = new ChestMonsterLogic();
        logic.Info = candidateLst[Random.Range(0, candidateLst.Count)];
        logic.HP = logic.Info.HP;
        logic.StayTime = MONSTER_STAY;
        logic.LaneX = (Random.Range(0, 3) - 1) * LANE_X;
        TutorialControl tutorial = Singleton<TutorialControl>.Instance;
        if (tutorial.IsTutorialEnable && tutorial.TutorialProgress == TUTORIAL_STAGE.LV_2 && !TutorialAttack.AtkTutorialFlag)
        {
            // The level-2 tutorial's monster comes in the hero's lane, where the kick it asks for goes.
            logic.LaneX = RoleControl.m_pIns.CurLane * RoleControl.LANE_WIDTH;
        }
        logic.MonsterObj = PoolManager.Instance.Spawn(MONSTER_PATH);
        logic.MonsterObj.tag = CommonStr.Instance.Monster;
        BoxCollider box = logic.MonsterObj.GetComponent<BoxCollider>();
        if (box == null)
        {
            box = logic.MonsterObj.AddComponent<BoxCollider>();
        }
        box.center = new Vector3(0, MONSTER_SIZE.y / 2, 0);
        box.size = MONSTER_SIZE;
        logic.MonsterObj.transform.position = new Vector3(logic.LaneX, 0, _heroZ + MONSTER_AHEAD);
        CurChestMonsterLogic = logic;
        TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.MONSTER_APPEAR);
    }

    private void onMonsterDead(ChestMonsterLogic _logic)
    {
        CurStatistics statistics = RoleRunLogic.m_pIns.CurStatisticsInfo;
        statistics.MonsterKill++;
        statistics.Gold += _logic.Info.Coin;
        EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CRASHOBSTACLE, _logic.MonsterObj.transform.position, Quaternion.identity, true);
        removeMonster();
        TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.MONSTER_DEAD);
    }

    // The next monster comes APPEAR_DISTANCE after this one goes.
    private void removeMonster()
    {
        if (CurChestMonsterLogic != null)
        {
            PoolManager.Instance.Recycle(CurChestMonsterLogic.MonsterObj);
            CurChestMonsterLogic = null;
            nextAppearZ = RoleControl.m_pIns.transform.position.z + APPEAR_DISTANCE;
        }
    }
}
