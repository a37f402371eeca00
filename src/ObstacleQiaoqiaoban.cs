/*
 * Hosts two BaoZhen pieces on left and right transforms. On enable it takes a pair from
 * BaoZhenManager.GetFirst2BaoZhen and places each one with a per-type offset and scale taken from
 * lazily built tables. The RndNext methods later swap one side for a random piece without hiding
 * the root. Each replacement, and the disable, recycles the earlier pieces through BaoZhenManager,
 * and HelpCollider hits drain Life as on the other obstacles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/* ****************************************************************
 * 脚本挂点：跷跷板的父物件
 ******************************************************************/
public class ObstacleQiaoqiaoban : ObstacleStill {
    [SerializeField]
    private Transform leftRoot;
    [SerializeField]
    private Transform rightRoot;

    private BaoZhen leftBaoZhen;
    private BaoZhen rightaoZhen;
    /// <summary>
    /// Holds this object's tag, captured in Awake and copied onto every placed piece.
    /// </summary>
    string cacheTag = string.Empty;

    private IDictionary<BaoZhenType,BaoZhenInfo> _baozhenLeftInfoMap;
    /// <summary>
    /// Built on first access. The indexer throws KeyNotFoundException for any BZType other than the
    /// four keys, so only those types can be placed.
    /// </summary>
    private IDictionary<BaoZhenType, BaoZhenInfo> baozhenLeftInfoMap
    {
        get {
            if (null == _baozhenLeftInfoMap)
            {
                _baozhenLeftInfoMap = new Dictionary<BaoZhenType, BaoZhenInfo>()
                {
                    {BaoZhenType.BaiduBear, new BaoZhenInfo(new Vector3(-0.15f,0,0), new Vector3(5.045f, 5.045f, 5.473f))},
                    {BaoZhenType.Candy, new BaoZhenInfo(new Vector3(-0.1f,0,0), new Vector3(5.556f, 5.425f, 5.702f))},
                    {BaoZhenType.HelloKitty, new BaoZhenInfo(new Vector3(-0.2f,0,0), new Vector3(5.045f, 5.045f, 5.473f))},
                    {BaoZhenType.Panda, new BaoZhenInfo(new Vector3(-0.2f,0,0), new Vector3(5.556f, 5.425f, 5.702f))},
                };
            }
            return _baozhenLeftInfoMap;
        }
    }

    private IDictionary<BaoZhenType, BaoZhenInfo> _baozhenRightInfoMap;
    /// <summary>
    /// Right-side table. Right pieces sit further out (+0.3 to +0.5 on x) and are scaled larger
    /// than the left ones.
    /// </summary>
    private IDictionary<BaoZhenType, BaoZhenInfo> baozhenRightInfoMap
    {
        get {
            if (null == _baozhenRightInfoMap)
            {
                _baozhenRightInfoMap = new Dictionary<BaoZhenType, BaoZhenInfo>()
                {
                    {BaoZhenType.BaiduBear, new BaoZhenInfo(new Vector3(0.4f,0,0), new Vector3(7.264f, 7.254f, 7.679f))},
                    {BaoZhenType.Candy, new BaoZhenInfo(new Vector3(0.3f,0,0), new Vector3(8f, 7.8f, 8f))},
                    {BaoZhenType.HelloKitty, new BaoZhenInfo(new Vector3(0.5f,0,0), new Vector3(7.264f, 7.254f, 7.679f))},
                    {BaoZhenType.Panda, new BaoZhenInfo(new Vector3(0.5f,0,0), new Vector3(8f, 7.8f, 8f))},
                };
            }
            return _baozhenRightInfoMap;
        }
    }

    public RoadHelpCollider HelpCollider;
    void Awake()
    {
        cacheTag = tag;
    }

    /// <summary>
    /// Key goes to the left root and Value to the right, with y rotations of 90 and -90 that mirror
    /// each other.
    /// </summary>
    private void setRoot(KeyValuePair<BaoZhen,BaoZhen> _kv){
		setRoot(leftRoot, ref leftBaoZhen, _kv.Key, new Vector3(-90,90,0), baozhenLeftInfoMap[_kv.Key.BZType]);
        setRoot(rightRoot, ref rightaoZhen, _kv.Value, new Vector3(-90, -90, 0), baozhenRightInfoMap[_kv.Value.BZType]);
	}
	
	/// <summary>
	/// Order matters here: the new piece is linked to this host before the old piece on that side
	/// is recycled, and only then does the slot take the new piece.
	/// </summary>
	private void setRoot(Transform _trans, ref BaoZhen _oriBaoZhen, BaoZhen _baozhen, Vector3 _rot, BaoZhenInfo _baozhenInfo, bool _hideRoot = true){
        _baozhen.gameObject.tag = cacheTag;
		_baozhen.Root = this.ThisRoot.transform;
		_baozhen.Obstacle = this;
		
		// _hideRoot goes straight to CacheRecycle. It is true on enable and false when a single
		// side is swapped.
		recycleBaoZhen(ref _oriBaoZhen, _hideRoot);
		_oriBaoZhen = _baozhen;
		
		// The piece is parented first, so the position, rotation and scale below are in the side
		// transform's local space.
		_baozhen.transform.parent = _trans;
		_baozhen.transform.localPosition = _baozhenInfo.Pos;
		_baozhen.transform.localRotation = Quaternion.Euler(_rot);
		_baozhen.transform.localScale = _baozhenInfo.Scale;

		_baozhen.gameObject.SetActive(true);
	}
	
	private void recycleBaoZhen(ref BaoZhen _oriBaoZhen, bool _hideRoot = true){
		// A piece whose Obstacle link is already cleared, for example by BaoZhen.Reset, is not
		// recycled again. The slot is emptied either way.
		if(_oriBaoZhen != null && _oriBaoZhen.Obstacle != null ){
			BaoZhenManager.m_pIns.CacheRecycle(_oriBaoZhen, _hideRoot);
		}
		
		_oriBaoZhen = null;
	}
	
	private void recycleBaoZhenAll(){ 
		recycleBaoZhen(ref leftBaoZhen);
		recycleBaoZhen(ref rightaoZhen);
	}

    private struct BaoZhenInfo
    {
        public Vector3 Pos;
        public Vector3 Scale;

        public BaoZhenInfo(Vector3 _pos, Vector3 _scale) 
        {
            Pos = _pos;
            Scale = _scale;
        }
    }

    /// <summary>
    /// Rand plays Anim1 or Anim2, because the int overload of Random.Range excludes 3. Any other
    /// value plays the clip named after the enum.
    /// </summary>
    private void msg_setAnimType(AnimType _type){
		if(_type == AnimType.Rand){
			this.ThisRoot.animation.Play("Anim" + Random.Range(1, 3));
		}
		else{
			this.ThisRoot.animation.Play(_type.ToString());
		}
	}
	
	/// <summary>
	/// Public entry used by QiaoqiaobanAnimCallBack. It passes false, so the host root stays
	/// visible while the old left piece is recycled.
	/// </summary>
	public void RndNextLeftBaozhen(){
		BaoZhen _baozhen = BaoZhenManager.m_pIns.Random1BaoZhen();
        setRoot(leftRoot, ref leftBaoZhen, _baozhen, new Vector3(-90, 90, 0), baozhenLeftInfoMap[_baozhen.BZType], false);
	}
	
	public void RndNextRightBaozhen(){
		BaoZhen _baozhen = BaoZhenManager.m_pIns.Random1BaoZhen();
        setRoot(rightRoot, ref rightaoZhen, _baozhen, new Vector3(-90, -90, 0), baozhenRightInfoMap[_baozhen.BZType], false);
	}
	
	/// <summary>
	/// Pieces are placed on every enable and recycled on every disable, so a reused instance gets
	/// fresh ones each time it reappears.
	/// </summary>
	void OnEnable(){
		setRoot(BaoZhenManager.m_pIns.GetFirst2BaoZhen());
        HelpCollider.OnHitEvent += onHitChangeHandler;
		HelpCollider.Reset();
	}
	
	void OnDisable(){
		recycleBaoZhenAll();
        HelpCollider.OnHitEvent -= onHitChangeHandler;
	}

    private void onHitChangeHandler(bool _bHit, int _hitLife)
    {
		if(_bHit){
			GameObject crashObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CRASHOBSTACLE);
			crashObj.transform.parent = this.ThisRoot.transform;
			// The crash effect is placed 0.4 above ThisRoot in its local space, then detached so
			// it stays put in world space.
			crashObj.transform.localPosition = new Vector3(0f, 0.4f, 0f);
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
