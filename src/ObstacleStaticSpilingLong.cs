/*
 * A still obstacle that takes HelpCollider hits. Each hit spawns a crash effect 0.5 above ThisRoot
 * and subtracts from Life; at zero the root is hidden, otherwise the helper is re-armed.
 */
using UnityEngine;
/* ****************************************************************
 * 脚本功能：静态冲浪者长板
 ******************************************************************/
public class ObstacleStaticSpilingLong : ObstacleStill {
    public RoadHelpCollider HelpCollider;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps exactly one handler while enabled and
    /// re-arms the helper for reuse.
    /// </summary>
    void OnEnable() {
        HelpCollider.OnHitEvent += onHitChangeHandler;
        HelpCollider.Reset();
    }

    void OnDisable() {
        HelpCollider.OnHitEvent -= onHitChangeHandler;
    }

    private void onHitChangeHandler(bool _bHit, int _hitLife) {
        if (_bHit)
        {
            GameObject crashObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CRASHOBSTACLE);
            crashObj.transform.parent = this.ThisRoot.transform;
            crashObj.transform.localPosition = new Vector3(0f, 0.5f, 0f);
            crashObj.transform.parent = null;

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
