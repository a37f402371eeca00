using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Monsters that pop up beside the road (Prefabs/RoadSideMonster): one every SPAWN_DISTANCE units
/// of the hero's run, SPAWN_AHEAD units ahead on alternate sides, taken back once RECYCLE_BEHIND
/// units behind. Nothing is placed while paused.
/// </summary>
public class RoadSideMonsterManager : MonoBehaviour
{
    public static RoadSideMonsterManager m_pIns = null;

    public const string MONSTER_PATH = "Prefabs/RoadSideMonster";
    public const float SPAWN_DISTANCE = 80f;
    public const float SPAWN_AHEAD = 100f;
    public const float RECYCLE_BEHIND = 20f;
    // Beside the road, left or right.
    public const float SIDE_X = 6f;

    private List<GameObject> monsterLst = new List<GameObject>();
    private bool bPause;
    private float nextSpawnZ;
    private bool leftSide;

    void Awake()
    {
        m_pIns = this;
    }

    public void Pause(bool _bPause)
    {
        bPause = _bPause;
    }

    /// <summary>
    /// Takes every monster back; the next comes SPAWN_DISTANCE after the hero's place.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < monsterLst.Count; i++)
        {
            SceneManager.m_pIns.RecycleGameObject(monsterLst[i]);
        }
        monsterLst.Clear();
        leftSide = false;
        nextSpawnZ = RoleControl.m_pIns.transform.position.z + SPAWN_DISTANCE;
    }

    void Update()
    {
        if (bPause)
        {
            return;
        }
        float heroZ = RoleControl.m_pIns.transform.position.z;
        if (heroZ >= nextSpawnZ)
        {
            GameObject monster = PoolManager.Instance.Spawn(MONSTER_PATH);
            monster.transform.position = new Vector3(leftSide ? -SIDE_X : SIDE_X, 0, heroZ + SPAWN_AHEAD);
            monsterLst.Add(monster);
            leftSide = !leftSide;
            nextSpawnZ = heroZ + SPAWN_DISTANCE;
        }
        for (int i = monsterLst.Count - 1; i >= 0; i--)
        {
            if (monsterLst[i].transform.position.z < heroZ - RECYCLE_BEHIND)
            {
                SceneManager.m_pIns.RecycleGameObject(monsterLst[i]);
                monsterLst.RemoveAt(i);
            }
        }
    }
}
