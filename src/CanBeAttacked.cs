using UnityEngine;

/// <summary>
/// Something the hero's weapon can shoot down (a boss weapon): HPValue hit points, an HP bar of
/// HPScale. At 0 it breaks with a crash effect and hides.
/// </summary>
public class CanBeAttacked : MonoBehaviour
{
    public int HPValue = 3;
    public Vector3 HPScale = Vector3.one;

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
        if (HPValue == 0)
        {
            EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CRASHOBSTACLE, transform.position, Quaternion.identity, true);
            gameObject.SetActive(false);
        }
    }
}
