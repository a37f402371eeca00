using UnityEngine;

/// <summary>
/// Prefabs the scene hands to scripts that spawn them: m_EffectList[0] is the lightning
/// LightingBuild drops near the hero. A list the scene leaves empty is loaded from
/// Prefabs/Effect/&lt;EFFECT_LIST_NAMES&gt;.
/// </summary>
public class PrefabInterface : MonoBehaviour
{
    public static PrefabInterface m_pIns = null;

    public static readonly string[] EFFECT_LIST_NAMES = { "Lighting" };

    public GameObject[] m_EffectList;

    void Awake()
    {
        m_pIns = this;
        if (m_EffectList == null || m_EffectList.Length == 0)
        {
            m_EffectList = new GameObject[EFFECT_LIST_NAMES.Length];
            for (int i = 0; i < EFFECT_LIST_NAMES.Length; i++)
            {
                m_EffectList[i] = Resources.Load<GameObject>("Prefabs/Effect/" + EFFECT_LIST_NAMES[i]);
            }
        }
    }
}
