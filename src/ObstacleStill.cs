/*
 * Defines the obstacle kinds and three base classes. ObstacleBase holds the kind, ThisRoot and
 * Life, and runs the overridable Init from Awake. ObstacleStill switches its collider off when no
 * camera renders it and back on when one does. ObstacleMove advances along -z on every unpaused,
 * visible frame once DestTrans comes within TriggerMoveLength, and it calls the MoveLogic hook
 * after each step.
 */
using UnityEngine;

/// <summary>
/// Values run consecutively from 0, so inserting a member shifts the number of every later member.
/// </summary>
public enum ObstacleType {
	ObstacleStillBarrel = 0,			// 静态桶
	ObstacleStillClothesHanger,			// 静态衣架
	ObstacleStillFlowerBed,				// 静态花坛
	ObstacleStillLifePreserverRing,		// 静态救生圈
	ObstacleStillOil,					// 静态油桶
	ObstacleStillSkim,					// 静态煎饼
	ObstacleStillCar,					// 静态汽车
	ObstacleStillPlate,					// 静态盘子
	
	MoveCooler,							// 移动冷陂器
	ObstableMove,						// 移动障碍
	MoveQueue,							// 移动时队列
	
	QiaoqiaobanObstacle,				// 跷跷板
	SpilingShort,						// 冲浪短板
	SpilingLong,						// 冲浪长板
	
	StuffFishMove,						// 混合物册移动鱼
	OptimizeCollider,					// 优化碰撞检测
	
	ObstableTute,						// 突地障碍
	ObstableBridge,						// 桥障碍
	ObstacleRoadFlower,					// 路面的花
	RoadLamp,							// 路灯
	DeckChair,                          // 折叠椅
	IndicatorBoard,                     // 路牌
	MovingEel,                          // 移动的鳗鱼
	
    MovingObj,							// 移动障碍物
    MovingObj_1,
    MovingObj_2,
    MovingObj_3,
    MovingObj_4,
    MovingObj_5,
    MovingObj_6,
    MovingObj_7,
    MovingObj_8,
    MovingObj_9,
    MovingObj_10,
    MovingObj_11,
    MovingObj_12,
    MovingObj_13,
    MovingObj_14,
    MovingObj_15,
    MovingObj_16,
    MovingObj_17,
    MovingObj_18,
    MovingObj_19,
    MovingObj_20,
    MovingObj_21,
    MovingObj_22,
    MovingObj_23,
    MovingObj_24,
    MovingObj_25,
    MovingObj_26,
    MovingObj_27,
    MovingObj_28,
    MovingObj_29,
    MovingObj_30,
    MovingObj_31,
    MovingObj_32,
    MovingObj_33,
    MovingObj_34,
    MovingObj_35,
    MovingObj_36,
    MovingObj_37,
    MovingObj_38,
    MovingObj_39,
};
	
public abstract class ObstacleBase : MonoBehaviour {
	public ObstacleType ObstaleType;
	public GameObject ThisRoot;
	/// <summary>
	/// Effectively unlimited until SetDestTrans supplies a value.
	/// </summary>
	public int Life = int.MaxValue;
	
	void Awake(){
		Init();
	}
	
	public virtual void Init(){
		
	}
	
	/// <summary>
	/// The base version only sets Life and ignores the transform.
	/// </summary>
	public virtual void SetDestTrans(Transform _trans, int _life = int.MaxValue){
		this.Life = _life;
	}
}

public abstract class ObstacleStill : ObstacleBase {
	public virtual void OnBecameInvisible(){
		if(collider != null){
			collider.enabled = false;
		}
	}
	
	public virtual void OnBecameVisible(){
		if(collider != null){
			collider.enabled = true;
		}
	}
}

public abstract class ObstacleMove : ObstacleBase {
	public float TriggerMoveLength;
	public float MoveRate;
	/// <summary>
	/// -1 marks the value as unset. The setter stores only the first value it receives, and storing
	/// -1 leaves it unset.
	/// </summary>
	private float _defaultMoveRate = -1;
	public float DefaultMoveRate{
		set{
			if(_defaultMoveRate == -1){
				_defaultMoveRate = value;
			}
			else{
				
			}
		}
		
		get{
			return _defaultMoveRate;
		}
	}
	
	private Vector3 _defaultEulerAngle;
	private bool _setDefaultEulerAngle = false;
	public bool MoveFlag;
	protected bool activeState = true;
	
	public Transform DestTrans;
	
	public void DetectDistance(Vector3 _dest){
		// Acts as a latch: once within TriggerMoveLength, MoveFlag stays true until OnEnable
		// clears it. With a length of 60, a target 61 units away does nothing and one 59 units
		// away starts movement.
		if(!MoveFlag && Vector3.Distance(this.transform.position, _dest) <= TriggerMoveLength){
			MoveFlag = true;
		}
	}
	
	public void Update(){
		// activeState goes false when no camera renders the object, so movers freeze while
		// off-screen.
		if(!activeState){
			return;
		}
		
		if(GameUIController.m_pIns.m_PauseGame){
			return;
		}
		
		if(DestTrans != null){
			DetectDistance(DestTrans.position);
		}
			
		if(MoveFlag){
			Move();
			MoveLogic();
		}
	}
	
	public override void SetDestTrans(Transform _trans, int _life = int.MaxValue){
		this.DestTrans = _trans;
		this.Life = _life;
	}
	
	public virtual void OnEnable(){
		this.MoveFlag = false;
	}

	public virtual void Move(){
		// Scaled by deltaTime: at MoveRate 12 and 60 frames per second the object moves 0.2 units
		// per frame.
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - MoveRate * Time.deltaTime);
	}
	
	public virtual void MoveLogic(){}
	
	public virtual void OnBecameInvisible(){
		activeState = false;
		
		if(collider != null){
			collider.enabled = false;
		}
	}
	
	public virtual void OnBecameVisible(){
		activeState = true;
		
		if(collider != null){
			collider.enabled = true;
		}
	}
	
	/// <summary>
	/// Records MoveRate and the local euler angles on the first call only, then restores those
	/// angles on every call.
	/// </summary>
	public virtual void InitDefault(){
		DefaultMoveRate = MoveRate;
		
		if(!_setDefaultEulerAngle){
			this._defaultEulerAngle = this.transform.localEulerAngles;
			this._setDefaultEulerAngle = true;
		}
		
		this.transform.localEulerAngles = this._defaultEulerAngle;
	}
}
