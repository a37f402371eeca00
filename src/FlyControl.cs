using UnityEngine;

/// <summary>
/// The hero's flight (the plane item): StartFly shows the plane for FLY_TIME seconds of running,
/// then it lands by itself. Init lands the hero at once: no flight, plane hidden.
/// </summary>
public class FlyControl : MonoBehaviour
{
    public static FlyControl m_pIns = null;

    public const float FLY_TIME = 6f;

    // The plane under the hero.
    public GameObject PlaneObj;

    public bool IsFlying
    {
        get;
        private set;
    }

    // Seconds of flight left.
    public float FlyTime
    {
        get;
        private set;
    }

    void Awake()
    {
        m_pIns = this;
    }

    public void Init()
    {
        IsFlying = false;
        FlyTime = 0;
        PlaneObj.SetActive(false);
    }

    public void StartFly()
    {
        IsFlying = true;
        FlyTime = FLY_TIME;
        PlaneObj.SetActive(true);
    }

    void Update()
    {
        if (!IsFlying || SpeedManager.m_pIns.IsPause)
        {
            return;
        }
        FlyTime -= Time.deltaTime;
        if (FlyTime <= 0)
        {
            Init();
        }
    }
}
