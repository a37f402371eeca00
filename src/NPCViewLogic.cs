using UnityEngine;

/// <summary>
/// The rival runner's view: its HP bar, and the level NPC it moves on while the run goes.
/// </summary>
public class NPCViewLogic : MonoBehaviour
{
    public static NPCViewLogic m_pIns = null;

    public NGUISlider HPSlider;

    void Awake()
    {
        m_pIns = this;
    }

    public void HideHP()
    {
        HPSlider.gameObject.SetActive(false);
    }

    void Update()
    {
        if (!SpeedManager.m_pIns.IsPause)
        {
            Singleton<LevelNPCLogic>.Instance.Advance(Time.deltaTime);
        }
    }
}
