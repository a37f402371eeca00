/*
 * A moving obstacle that slides along -z at 12 units per second once within 60 units of its
 * target. HelpCollider hits drain its Life, and its root is hidden at zero.
 */
using UnityEngine;

public class ObstacleMoveObj : ObstacleMove {
	public RoadHelpCollider HelpCollider;
	
	public override void Init() {
		TriggerMoveLength = 60;
		MoveRate = 12;
	}
	
	public override void OnEnable(){
		// base.OnEnable clears MoveFlag, so a reused object waits for the distance trigger again.
		base.OnEnable();
        HelpCollider.OnHitEvent += onHitChangeHandler;
		HelpCollider.Reset();
	}
	
	void OnDisable(){
        HelpCollider.OnHitEvent -= onHitChangeHandler;
	}
	
	private void onHitChangeHandler(bool _bHit, int _hitLife){
		if(_bHit){
			GameObject crashObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CRASHOBSTACLE);
                crashObj.transform.parent = this.ThisRoot.transform;
				crashObj.transform.localPosition = new Vector3(0f, 0.5f, 0f);
				crashObj.transform.parent = null;
				
				Life -= _hitLife;
				
				if(Life <= 0){
					Life = 0;
					ThisRoot.SetActive(false);
				}
				else{
					HelpCollider.Reset();
				}
			}
		}
}
