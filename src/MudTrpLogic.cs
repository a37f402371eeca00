using UnityEngine;

/// <summary>
/// The mud trap: stepping in mud (EnterMud) slows the run by MUD_REDUCE_SPEED and shows the mud on
/// the hero for MUD_TIME seconds of running; ResetMud ends it at once and gives the speed back.
/// </summary>
public class MudTrpLogic : MonoBehaviour
{
    public static MudTrpLogic m_pIns = null;

    public const float MUD_TIME = 2f;
    public const float MUD_REDUCE_SPEED = 3f;

    // The mud splash shown on the hero.
    public GameObject MudEffect;

    private bool bInMud;
    private float mudTimer;
    private float reducedSpeed;

    void Awake()
    {
        m_pIns = this;
        MudEffect.SetActive(false);
    }

    public bool IsInMud
    {
        get { return bInMud; }
    }

    public void EnterMud()
    {
        mudTimer = MUD_TIME;
        if (bInMud)
        {
            return;
        }
        bInMud = true;
        float before = SpeedManager.m_pIns.speed;
        SpeedManager.m_pIns.ChangeSpeed(-MUD_REDUCE_SPEED);
        reducedSpeed = before - SpeedManager.m_pIns.speed;
        MudEffect.SetActive(true);
    }

    public void ResetMud()
    {
        if (bInMud)
        {
            SpeedManager.m_pIns.ChangeSpeed(reducedSpeed);
        }
        bInMud = false;
        mudTimer = 0;
        reducedSpeed = 0;
        MudEffect.SetActive(false);
    }

    void Update()
    {
        if (!bInMud || SpeedManager.m_pIns.IsPause)
        {
            return;
        }
        mudTimer -= Time.deltaTime;
        if (mudTimer <= 0)
        {
            ResetMud();
        }
    }
}
