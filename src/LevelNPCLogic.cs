using UnityEngine;

/// <summary>
/// The NPC runner of an NPC level (Prefabs/NPC/&lt;NPCId&gt;). InitNPC readies it; on the first
/// running frame it is put StartDistance ahead of the hero in the middle lane, and from then on it
/// runs at its Speed while the run goes (NPCViewLogic moves it each frame). Reset takes it away.
/// </summary>
public class LevelNPCLogic
{
    private bool bPlaced;

    public LevelNPCConfig CurNPCConfig
    {
        get;
        private set;
    }

    public GameObject NPCObj
    {
        get;
        private set;
    }

    // How far the NPC is along the run from the hero's start: its head start, then what it ran.
    public float Distance
    {
        get;
        private set;
    }

    public void InitNPC(LevelNPCConfig _config)
    {
        Reset();
        CurNPCConfig = _config;
        NPCObj = PoolManager.Instance.Spawn("Prefabs/NPC/" + _config.NPCId);
        NPCObj.SetActive(false);
        bPlaced = false;
    }

    /// <summary>
    /// Runs the NPC _deltaTime seconds on.
    /// </summary>
    public void Advance(float _deltaTime)
    {
        if (NPCObj == null)
        {
            return;
        }
        if (!bPlaced)
        {
            // The hero is at the run's start by the first running frame.
            bPlaced = true;
            NPCObj.SetActive(true);
            NPCObj.transform.position = new Vector3(0, 0, RoleControl.m_pIns.transform.position.z + CurNPCConfig.StartDistance);
            Distance = CurNPCConfig.StartDistance;
            return;
        }
        NPCObj.transform.position = NPCObj.transform.position + new Vector3(0, 0, CurNPCConfig.Speed * _deltaTime);
        Distance += CurNPCConfig.Speed * _deltaTime;
    }

    public void Reset()
    {
        if (NPCObj != null)
        {
            PoolManager.Instance.Recycle(NPCObj);
        }
        NPCObj = null;
        CurNPCConfig = null;
        Distance = 0;
        bPlaced = false;
    }
}
