/*
 * A still obstacle that drains Life on HelpCollider hits. It hides its root at zero and otherwise
 * re-arms the helper.
 */
using UnityEngine;

public class ObstacleIndicatorBoard : ObstacleStill {
    public RoadHelpCollider HelpCollider;

    void OnEnable()
    {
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
            crashObj.transform.localPosition = new Vector3(0f, 0.4f, 0f);
            crashObj.transform.parent = null;

            // Example: Life 3 and a hit of 2 leave 1. A second hit of 2 gives -1, which is clamped
            // to 0, and the root is hidden.
            Life -= _hitLife;

            if (Life <= 0)
            {
                Life = 0;
                ThisRoot.SetActive(false);
            }
            else
            {
                HelpCollider.Reset();
            }
        }
    }
}
