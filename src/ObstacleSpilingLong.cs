/*
 * A moving obstacle that, once triggered within 60 units, slides along -z at MoveRate and spins
 * around CenterPoint at AngleRate degrees per second. HelpCollider hits drain its Life, and its
 * root is hidden at zero.
 */
using UnityEngine;
/* ****************************************************************
 * 脚本挂点：冲浪者，长板
 ******************************************************************/
public class ObstacleSpilingLong : ObstacleMove {
	public float AngleRate;
	public GameObject CenterPoint;
	public RoadHelpCollider HelpCollider;
	
	public override void Init(){
		TriggerMoveLength = 60;
		MoveRate = 12;
		// Init runs from ObstacleBase.Awake, so this overwrites any AngleRate set in the
		// inspector.
		AngleRate = 150;
	}
	
	public override void MoveLogic(){
		// The axis is world Vector3.left. At 150 degrees per second a full turn takes 2.4 seconds.
		transform.RotateAround(CenterPoint.transform.position, Vector3.left, AngleRate * Time.deltaTime);
	}
	
	public override void OnEnable(){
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
