/*
 * A moving obstacle at 8 units per second, triggered within 60 units. When it collides with an
 * object whose tag starts with TriggerEnter, it jumps 30 units along local z. HelpCollider hits
 * drain its Life, and at zero it switches off its collider and hides its root.
 */
using UnityEngine;

public class ObstacleMovingCar : ObstacleMove {
    public RoadHelpCollider HelpCollider;
    public Collider SelfCollider;

    public override void Init() {
        TriggerMoveLength = 60;
        MoveRate = 8;
    }

    void OnCollisionEnter(Collision collisionInfo)
    {
        // This is a prefix match, so any tag beginning with TriggerEnter counts.
        if (collisionInfo.transform.tag.StartsWith("TriggerEnter"))
        {
            transform.localPosition = transform.localPosition + new Vector3(0, 0, 30);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Turns the collider back on after an earlier zero-Life hit disabled it.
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
            // The crash effect sits 1 unit above ThisRoot, higher than on the smaller obstacles.
            crashObj.transform.localPosition = new Vector3(0f, 1f, 0f);
            crashObj.transform.parent = null;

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
