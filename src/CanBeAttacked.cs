using UnityEngine;

/// <summary>
/// Something the hero's weapon can shoot down (a boss weapon): HPValue hit points, an HP bar of
/// HPScale (HP_BAR_PATH, a ShowSlider) that shows a moment after each hit. At 0 it breaks with a
/// crash effect and hides with its bar.
/// </summary>
public class CanBeAttacked : MonoBehaviour
{
    public const string HP_BAR_PATH = "Prefabs/HPSlider";

    public int HPValue = 3;
    public Vector3 HPScale = Vector3.one;

    private ShowSlider hpBar;

    void Start()
    {
        hpBar = Instantiate(Resources.Load<GameObject>(HP_BAR_PATH)).GetComponent<ShowSlider>();
        hpBar.Init(this);
        // The bar goes with it when it is taken off.
        hpBar.transform.parent = transform;
    }

    /// <summary>
    /// _attacker is what hit it (the weapon).
    /// </summary>
    public void BeHit(int _damage, GameObject _attacker)
    {
        if (HPValue <= 0)
        {
            return;
        }
        HPValue = Mathf.Max(0, HPValue - _damage);
        hpBar.ResetTime();
        if (HPValue == 0)
        {
            hpBar.gameObject.SetActive(false);
            EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CRASHOBSTACLE, transform.position, Quaternion.identity, true);
            gameObject.SetActive(false);
        }
    }
}
