using UnityEngine;

/// <summary>
/// Takes the hero's death in a run: the run's speed stops growing, the death sound plays and
/// GameUIController opens the revive offer (in PK the race may end). A death counts once until
/// Reset (a revive or a new run).
/// </summary>
public class DeathControl : MonoBehaviour
{
    public static DeathControl m_pIns = null;

    public bool BeInDeath { get; private set; }
    public DEATH_TYPE CurDeathType { get; private set; }

    void Awake()
    {
        m_pIns = this;
    }

    public void EnterDeath(DEATH_TYPE _type)
    {
        if (BeInDeath)
        {
            return;
        }
        BeInDeath = true;
        CurDeathType = _type;
        SpeedManager.m_pIns.SetEnable(false);
        SoundController.m_pIns.PlaySoundByName("Death");
        GameUIController.m_pIns.EnterDeath(_type, PKEND_TYPE.PlayerDeath);
    }

    public void Reset()
    {
        BeInDeath = false;
    }
}
