/*
 * A still obstacle that takes HelpCollider hits. Each hit spawns a crash effect and subtracts from
 * Life; at zero its collider is switched off and its root hidden.
 */
using UnityEngine;

public class ObstacleFlowerBed : ObstacleStill {
    public RoadHelpCollider HelpCollider;
    public Collider SelfCollider;

    void OnEnable()
    {
        // Restores the collider that was switched off when Life last reached zero.
        SelfCollider.enabled = true;

        HelpCollider.OnHitEvent += onHitChangeHandler;
        HelpCollider.Reset();
    }

    void OnDisable()
    {
        HelpCollider.OnHitEvent -= onHitChangeHandler;
    }

    private void onHitChangeHandler(bool _bHit, int _hitLife)
    {
        if (_bHit)
        {
            GameObject crashObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CRASHOBSTACLE);
            crashObj.transform.parent = this.ThisRoot.transform;
            crashObj.transform.localPosition = new Vector3(0f, 0.8f, 0f);
            crashObj.transform.parent = null;

            // Example: Life 3 and a hit of 2 leave 1, and HelpCollider is re-armed for the next
            // hit.
            Life -= _hitLife;

            if (Life <= 0)
            {
                Life = 0;
                SelfCollider.enabled = false;
                ThisRoot.SetActive(false);
            }
            else
            {
                HelpCollider.Reset();
            }
        }
    }
}
