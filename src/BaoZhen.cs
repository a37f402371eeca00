/*
 * Base for pieces placed onto a host obstacle: Root and Obstacle record the host, Reset detaches a
 * piece from it, and hits reported by HelpCollider reduce Life until the piece is passed to
 * BaoZhenManager.CacheRecycle and its own root is hidden.
 */
using UnityEngine;

public abstract class BaoZhen : ObstacleStill {
	public BaoZhenType BZType;
	[HideInInspector]
	public Transform Root;
	[HideInInspector]
	public ObstacleStill Obstacle;
	public RoadHelpCollider HelpCollider;
	
	/// <summary>
	/// Returns at once when no host is recorded; otherwise it clears the host link and, unless told
	/// not to, deactivates the host's root.
	/// </summary>
	public virtual void Reset(bool _hideRoot = true){
		if(null == Obstacle){
			return;
		}
		
		Obstacle = null;

		if(_hideRoot){
			Root.gameObject.SetActive(false);
		}
	}
	
	public virtual void OnEnable(){
        HelpCollider.OnHitEvent += onHitChangeHandler;
		HelpCollider.Reset();
	}
	
	public virtual void OnDisable(){
        HelpCollider.OnHitEvent -= onHitChangeHandler;
	}
	
	protected virtual void onHitChangeHandler(bool _bHit, int _hitLife){
		if(_bHit){
			GameObject crashObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CRASHOBSTACLE);
			crashObj.transform.parent = this.ThisRoot.transform;
			crashObj.transform.localPosition = new Vector3(0f, 0.4f, 0f);
			crashObj.transform.parent = null;
			
			Life -= _hitLife;
			
			if(Life <= 0){
				Life = 0;
				BaoZhenManager.m_pIns.CacheRecycle(this, true);
				ThisRoot.SetActive(false);
			}
			else{
				HelpCollider.Reset();
			}
		}
	}
}
