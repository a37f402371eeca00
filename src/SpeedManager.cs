using UnityEngine;

/// <summary>
/// The run's forward speed in units per second. It starts at INIT_SPEED and rises by ACCELERATION
/// each second up to MAX_SPEED while enabled and not paused. A speed change (trick pad, revive)
/// makes the hero's renderers blink for BLINK_TIME seconds.
/// </summary>
public class SpeedManager : MonoBehaviour
{
    public static SpeedManager m_pIns = null;

    public const float INIT_SPEED = 10f;
    public const float MIN_SPEED = 6f;
    public const float MAX_SPEED = 22f;
    // Units per second gained each second.
    public const float ACCELERATION = 0.1f;
    // A revive cuts the speed by REVIVE_REDUCE_SPEED, only above REVIVE_TEST_SPEED.
    public const float REVIVE_TEST_SPEED = 14f;
    public const float REVIVE_REDUCE_SPEED = 3f;

    public const float BLINK_TIME = 1f;
    public const float BLINK_INTERVAL = 0.1f;

    public float speed = INIT_SPEED;

    private bool bEnable = true;
    private bool bPause = false;
    private Renderer[] heroRenderers;
    private float blinkTimer;

    void Awake()
    {
        m_pIns = this;
    }

    public bool IsPause
    {
        get { return bPause; }
    }

    public void Reset()
    {
        speed = INIT_SPEED;
        bEnable = true;
        stopBlink();
    }

    public void Pause(bool _bPause)
    {
        bPause = _bPause;
    }

    /// <summary>
    /// Off (at death) the speed stays where it is.
    /// </summary>
    public void SetEnable(bool _bEnable)
    {
        bEnable = _bEnable;
    }

    /// <summary>
    /// Adds _delta (negative slows down), kept within MIN_SPEED and MAX_SPEED.
    /// </summary>
    public void ChangeSpeed(float _delta)
    {
        speed = Mathf.Clamp(speed + _delta, MIN_SPEED, MAX_SPEED);
        blinkTimer = BLINK_TIME;
    }

    /// <summary>
    /// The renderers of the hero model now in use.
    /// </summary>
    public void SetRenderer(Renderer[] _renderers)
    {
        stopBlink();
        heroRenderers = _renderers;
    }

    void Update()
    {
        if (bPause)
        {
            return;
        }
        if (bEnable)
        {
            speed = Mathf.Min(MAX_SPEED, speed + ACCELERATION * Time.deltaTime);
        }
        if (blinkTimer > 0)
        {
            blinkTimer -= Time.deltaTime;
            if (blinkTimer <= 0)
            {
                stopBlink();
            }
            else
            {
                // Shown and hidden every BLINK_INTERVAL seconds.
                setRendererEnable(((int)(blinkTimer / BLINK_INTERVAL)) % 2 == 0);
            }
        }
    }

    private void stopBlink()
    {
        blinkTimer = 0;
        setRendererEnable(true);
    }

    private void setRendererEnable(bool _enable)
    {
        if (heroRenderers == null)
        {
            return;
        }
        for (int i = 0; i < heroRenderers.Length; i++)
        {
            if (heroRenderers[i] != null)
            {
                heroRenderers[i].enabled = _enable;
            }
        }
    }
}
