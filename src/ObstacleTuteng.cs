/*
 * Stacks four BaoZhen pieces on the under, down, up and upper transforms and plays Anim1 or Anim2
 * on ThisRoot as the role approaches. msg_setAnimType chooses the clip: Anim2 fills the stack at
 * once and holds its clip at speed 0, while Anim1 waits. Each unpaused Update measures the z gap
 * to RoleControl. The first time the gap falls under a fixed or speed-scaled distance, it either
 * fills the stack and plays Anim1 or releases Anim2. OnEnable re-arms the trigger and OnDisable
 * recycles all four pieces.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/* ****************************************************************
 * 脚本挂点：突地障碍物
 ******************************************************************/
public class ObstacleTuteng : ObstacleStill {
    [SerializeField]
    private Transform underRoot;
    [SerializeField]
    private Transform downRoot;
    [SerializeField]
    private Transform upRoot;
    [SerializeField]
    private Transform upperRoot;
    [SerializeField]
    private float anim1ConditionDis = 20.0f;
    [SerializeField]
    private float anim2ConditionDis = 15.0f;
    [SerializeField]
    private float anim1ConditionTimeDis = 2.0f;
    [SerializeField]
    private float anim2ConditionTimeDis = 1.5f;

    private BaoZhen underBaoZhen;
    private BaoZhen downBaoZhen;
    private BaoZhen upBaoZhen;
    private BaoZhen upperBaoZhen;

    /// <summary>
    /// Starts as Rand (0). While it stays Rand, ForbidAnim or Error, no trigger branch matches.
    /// </summary>
    private AnimType animType;

    string cacheTag = string.Empty;

    void Awake()
    {
        cacheTag = tag;
    }

    [SerializeField]
    private bool enableTimeDis;
    private bool animTriggerState = false;

    private float zDis;

    /// <summary>
    /// Needs at least four pieces in the queue, since Queue.Dequeue throws
    /// InvalidOperationException when it is empty. Pieces fill the roots from bottom to top in
    /// dequeue order.
    /// </summary>
    private void setRoot(Queue<BaoZhen> _baoZhenQueue){
        setRoot(underRoot, ref underBaoZhen, _baoZhenQueue.Dequeue(), new Vector3(9.3f, 9.3f, 10.1f));
        setRoot(downRoot, ref downBaoZhen, _baoZhenQueue.Dequeue(), new Vector3(12.45f, 12.45f, 12.45f));
        setRoot(upRoot, ref upBaoZhen, _baoZhenQueue.Dequeue(), new Vector3(10.56f, 10.56f, 10.56f));
        setRoot(upperRoot, ref upperBaoZhen, _baoZhenQueue.Dequeue(), new Vector3(10.97f, 10.97f, 10.99f));
	}
	
	/// <summary>
	/// Each piece is rotated 180 about z in its root's local space, and its scale is applied after
	/// activation.
	/// </summary>
	private void setRoot(Transform _trans, ref BaoZhen _oriBaoZhen, BaoZhen _baozhen, Vector3 _scale){
        _baozhen.gameObject.tag = cacheTag;
		_baozhen.Root = this.ThisRoot.transform;
		_baozhen.Obstacle = this;
		
		recycleBaoZhen(ref _oriBaoZhen);
		_oriBaoZhen = _baozhen;
		
		_baozhen.transform.parent = _trans;
		_baozhen.transform.localPosition = Vector3.zero;
		_baozhen.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
		_baozhen.gameObject.SetActive(true);
		
		_baozhen.transform.localScale = _scale;
	}
	
	private void recycleBaoZhen(ref BaoZhen _oriBaoZhen){
		// Skips recycling when the piece's host link is already cleared, but always empties the
		// slot.
		if(_oriBaoZhen != null && _oriBaoZhen.Obstacle != null ){
			BaoZhenManager.m_pIns.CacheRecycle(_oriBaoZhen, true);
		}
		
		_oriBaoZhen = null;
	}
	
	private void recycleBaoZhenAll(){
		recycleBaoZhen(ref underBaoZhen);
		recycleBaoZhen(ref downBaoZhen);
		recycleBaoZhen(ref upBaoZhen);
		recycleBaoZhen(ref upperBaoZhen);
	}

    private void msg_setAnimType(AnimType _type)
    {
        if (_type == AnimType.Rand){
			// Casts 1 or 2, that is Anim1 or Anim2, because Random.Range excludes 3.
			animType = (AnimType)Random.Range(1, 3);
		}
		else{
			this.animType = _type;
		}
		
		if(this.animType == AnimType.Anim2){
			setRoot(BaoZhenManager.m_pIns.GetBaoZhen4Tuteng());
				
			this.ThisRoot.animation.Play(this.animType.ToString());
			// Speed 0 holds the clip at its start until distanceTrigger sets the speed to 1.
			this.ThisRoot.animation[this.animType.ToString()].speed = 0;
		}
	}
	
	void OnEnable(){
		animTriggerState = false;
	}
	
	void OnDisable(){
		recycleBaoZhenAll();
	}
	
	private void distanceTrigger(){
		if(animTriggerState){
			return;
		}
		
		// Positive while the obstacle is ahead of the role. A negative gap also passes the
		// less-than tests, so an obstacle that was never triggered fires once the role has passed
		// it.
		zDis = this.transform.position.z - RoleControl.m_pIns.transform.position.z;
		
		if(enableTimeDis){
			// Example: at role speed 10, Anim1 fires under 2.0 × 10 = 20 units and Anim2 under 1.5
			// × 10 = 15 units.
			if(animType == AnimType.Anim1 && zDis < anim1ConditionTimeDis * RoleControl.m_pIns.getRoleSpeed()){
				playAnim();
			}
			else if(animType == AnimType.Anim2 && zDis < anim2ConditionTimeDis * RoleControl.m_pIns.getRoleSpeed()){
                animTriggerState = true;
                this.ThisRoot.animation[this.animType.ToString()].speed = 1;
			}
		}
		else{
			
			if(animType == AnimType.Anim1 && zDis < anim1ConditionDis){
				playAnim();
			}
			else if(animType == AnimType.Anim2 && zDis < anim2ConditionDis){
                animTriggerState = true;
                this.ThisRoot.animation[this.animType.ToString()].speed = 1;
			}
		}
	}
	
	private void playAnim(){
		animTriggerState = true;
		
		// Anim1 receives its four pieces only at this point, replacing any pieces already placed.
		setRoot(BaoZhenManager.m_pIns.GetBaoZhen4Tuteng());

		this.ThisRoot.animation.Play(animType.ToString());
	}
	
	void Update(){
		if(GameUIController.m_pIns.m_PauseGame){
			return;
		}
		
		distanceTrigger();
	}
}
