using UnityEngine;

/// <summary>
/// The boss's part of the run panel: the boss icons (children of BossIconRoot) and its HP bar,
/// shown only while a boss is on the road.
/// </summary>
public class BossViewLogic : MonoBehaviour
{
    public static BossViewLogic m_pIns = null;

    public GameObject BossIconRoot;
    public UISlider HPSlider;

    void Awake()
    {
        m_pIns = this;
        HideHP();
    }

    /// <summary>
    /// A run without a boss: its icons hide and no boss fight of an earlier run is left.
    /// </summary>
    public void HideAllBossIcon()
    {
        BossLogicManager.m_pIns.EndFight();
        foreach (Transform icon in BossIconRoot.transform)
        {
            icon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The bar shows _hp of _maxHp.
    /// </summary>
    public void ShowHP(int _hp, int _maxHp)
    {
        HPSlider.gameObject.SetActive(true);
        HPSlider.value = _maxHp > 0 ? (float)_hp / _maxHp : 0f;
    }

    public void HideHP()
    {
        HPSlider.gameObject.SetActive(false);
    }
}
