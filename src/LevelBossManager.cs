using UnityEngine;

/// <summary>
/// The boss object of a run (Prefabs/Boss, tag DeathStr, a solid box): PreLoad parks one in the
/// pool, ShowBoss puts it on the road, EndGame takes it back (a copy the pool no longer knows is
/// destroyed).
/// </summary>
public class LevelBossManager
{
    public const string BOSS_PATH = "Prefabs/Boss";
    public static readonly Vector3 BOSS_SIZE = new Vector3(3f, 4f, 3f);

    public static LevelBossManager Instance
    {
        get { return Singleton<LevelBossManager>.Instance; }
    }

    public GameObject BossObj
    {
        get;
        private set;
    }

    public void PreLoad()
    {
        PoolManager.Instance.Preload(BOSS_PATH, 1);
    }

    public GameObject ShowBoss(Vector3 _pos)
    {
        if (BossObj == null)
        {
            BossObj = PoolManager.Instance.Spawn(BOSS_PATH);
        }
        BossObj.tag = CommonStr.Instance.DeathStr;
        BossObj.transform.position = _pos;
        BoxCollider box = BossObj.GetComponent<BoxCollider>();
        if (box == null)
        {
            box = BossObj.AddComponent<BoxCollider>();
        }
        box.center = new Vector3(0, BOSS_SIZE.y / 2, 0);
        box.size = BOSS_SIZE;
        BossObj.SetActive(true);
        return BossObj;
    }

    public void EndGame()
    {
        if (BossObj != null)
        {
            PoolManager.Instance.Recycle(BossObj);
        }
        BossObj = null;
    }

    /// <summary>
    /// Before a level, after the pool was emptied: a boss still out is destroyed.
    /// </summary>
    public void Reset()
    {
        EndGame();
    }
}
