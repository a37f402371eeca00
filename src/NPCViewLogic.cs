using UnityEngine;

/// <summary>
/// The rival runner's view: its HP bar, shown only in PK runs, and the level NPC it moves on
/// while the run goes.
/// </summary>
public class NPCViewLogic : MonoBehaviour
{
    public static NPCViewLogic m_pIns = null;

    public UISlider HPSlider;

    void Awake()
    {
        m_pIns = this;
        HideHP();
    }

    public void ShowHP()
    {
        HPSlider.gameObject.SetActive(true);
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
