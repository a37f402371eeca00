using System;
using UnityEngine;

/// <summary>
/// An obstacle's hit box. When the hero runs into it, or a weapon calls SetBeHit, it raises
/// OnHitEvent(hit, lives lost) once; the obstacle's handler takes the lives and calls Reset to
/// take the next hit.
/// </summary>
public class RoadHelpCollider : MonoBehaviour
{
    // Lives an obstacle loses when the hero runs into it.
    public const int HERO_HIT_LIFE = 1;
    // A titan breaks whatever it runs into.
    public const int TITAN_HIT_LIFE = int.MaxValue;

    public event Action<bool, int> OnHitEvent;

    public bool BeHit
    {
        get;
        private set;
    }

    /// <summary>
    /// Takes a hit only while not hit already; a miss (false) clears the state and is passed on.
    /// </summary>
    public void SetBeHit(bool _bHit, int _hitLife)
    {
        if (_bHit && BeHit)
        {
            return;
        }
        BeHit = _bHit;
        if (OnHitEvent != null)
        {
            OnHitEvent(_bHit, _hitLife);
        }
    }

    public void Reset()
    {
        BeHit = false;
    }

    void OnCollisionEnter(Collision _collisionInfo)
    {
        onHeroEnter(_collisionInfo.collider);
    }

    void OnTriggerEnter(Collider _other)
    {
        onHeroEnter(_other);
    }

    private void onHeroEnter(Collider _other)
    {
        if (_other.CompareTag(CommonStr.Instance.PlayerStr))
        {
            SetBeHit(true, Singleton<TitanRunningData>.Instance.BeInTitanState ? TITAN_HIT_LIFE : HERO_HIT_LIFE);
        }
    }
}
