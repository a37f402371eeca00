/*
 * A still obstacle with two colliders that takes hits from HelpCollider. Each hit spawns a crash
 * effect and subtracts from Life, and at zero the root is hidden.
 */
using UnityEngine;

public class ObstacleDeckChair : ObstacleStill {
    public RoadHelpCollider HelpCollider;
    public Collider SelfCollider;
    public Collider SelfCollider2;

    /// <summary>
    /// Turns both colliders back on at each enable. It subscribes to HelpCollider and re-arms it;
    /// the matching unsubscribe in OnDisable stops handlers from piling up across repeated enables.
    /// </summary>
    void OnEnable()
    {
        SelfCollider.enabled = true;
        SelfCollider2.enabled = true;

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
            var crashObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CRASHOBSTACLE);
            // The effect is parented to ThisRoot only to place it 0.8 up in that root's local
            // space. It is then detached and keeps its world position.
            crashObj.transform.parent = this.ThisRoot.transform;
            crashObj.transform.localPosition = new Vector3(0f, 0.8f, 0f);
            crashObj.transform.parent = null;

            Life -= _hitLife;

            if (Life <= 0)
            {
                Life = 0;
                SelfCollider.enabled = false;
                SelfCollider2.enabled = true;
                ThisRoot.SetActive(false);
            }
            else
            {
                HelpCollider.Reset();
            }
        }
    }
}
