/*
 * Puts a suit on a hero model in the scene. ChangeSuit records the suit, hides each mount's
 * accessory, swaps the body texture, has the texture and animation components switch, then shows
 * or creates the accessories the pendent table lists for that suit, matched to mounts by name, and
 * finally scales their particles. The recorded suit also decides whether the extra effect objects
 * show and which animation names the IHeroAnim methods return, while the mother hero's weapon is
 * moved between mount, run, attack and fail slots by separate calls.
 */
using System.Collections.Generic;
using GameLogicNew;
using UnityEngine;
using Resource2;
using HeroType = GameLogicNew.RoleLogicNew.HeroType;

public class HeroSuitManager : MonoBehaviour, IHeroAnim
{
    public GameObject HeroBody;
    /// <summary>
    /// Accessory mounts matched by GameObject name to pendent names; only each mount's first child
    /// is ever shown, hidden, scaled or taken as a weapon.
    /// </summary>
    public List<GameObject> HeroSuitRoot;
    public int RoleType;

    private List<GameObject> suitCacheList;

    /// <summary>
    /// Sibling components here are fetched with GetComponent on first use and cached.
    /// </summary>
    private RoleTexture _roleTexture;
    private RoleTexture roleTexture
    {
        get
        {
            if (null == _roleTexture)
            {
                _roleTexture = GetComponent<RoleTexture>();
            }
            return _roleTexture;
        }
    }

    private RoleAnimEvent _roleAnimEvent;
    private RoleAnimEvent roleAnimEvent
    {
        get
        {
            if (null == _roleAnimEvent)
            {
                _roleAnimEvent = GetComponent<RoleAnimEvent>();
            }
            return _roleAnimEvent;
        }
    }

    private NPCRoleAnimEvent _npcAnimEvent;
    private NPCRoleAnimEvent npcAnimEvent
    {
        get
        {
            if (null == _npcAnimEvent)
            {
                _npcAnimEvent = GetComponent<NPCRoleAnimEvent>();
            }
            return _npcAnimEvent;
        }
    }
    [SerializeField]
    private GameObject glassObj;
    /// <summary>
    /// Effect objects shown only while the suit is FOURTH; setEffScale also rescales them.
    /// </summary>
    [SerializeField]
    private GameObject[] clothSEff;

    private CLOTH_INDEX_TYPE curClothIndexType = CLOTH_INDEX_TYPE.FIRST;
    public CLOTH_INDEX_TYPE CurClothIndexType
    {
        get
        {
            return curClothIndexType;
        }
        private set
        {
            // The old value lets IronFaceMan play a joke only when the suit really changes, while
            // the effect objects are refreshed on every assignment.
            CLOTH_INDEX_TYPE last = curClothIndexType;
            curClothIndexType = value;

            if (RoleType == HeroType.IronFaceMan && curClothIndexType != last)
            {
                OnClothChangedPlayJoke();
            }
            setClothSEff(curClothIndexType == CLOTH_INDEX_TYPE.FOURTH);
        }
    }

    public void SetClothType(CLOTH_INDEX_TYPE _type)
    {
        this.CurClothIndexType = _type;
    }

    void OnEnable()
    {
        setClothSEff(CurClothIndexType == CLOTH_INDEX_TYPE.FOURTH);
    }

    public virtual void ChangeSuit(CLOTH_INDEX_TYPE _index, bool _npc = false, bool _inGame = false)
    {
        // Set first so the effect objects, and the IronFaceMan joke, follow the new suit before
        // the model does.
        CurClothIndexType = _index;

        // Hiding every mount's first child clears the previous suit's accessories; the needed ones
        // are shown again below.
        for (int i = 0; i < HeroSuitRoot.Count; ++i)
        {
            int _childCount = HeroSuitRoot[i].transform.childCount;
            if (_childCount > 0)
            {
                HeroSuitRoot[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        //如果为妈妈，处理武器
        if (RoleType == HeroType.BHMother)
        {
            // Both run slots are indexed directly, so this hero needs at least two entries in
            // motherRunWeaponPos.
            if (motherRunWeaponPos[0].transform.childCount != 0)
            {
                motherRunWeaponPos[0].transform.GetChild(0).gameObject.SetActive(false);
            }
            if (motherRunWeaponPos[1].transform.childCount != 0)
            {
                motherRunWeaponPos[1].transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        //更换纹理
        HeroBody.UnloadAndChangeTex(Singleton<SuitResourceManager>.Instance.GetTexName(RoleType, _index.GetSuitIndex()));
        //change cloth related shader attribute
        roleTexture.SwitchCloth(this);
        //change anim name
        if (_npc)
        {
            npcAnimEvent.SwitchCloth(this);
        }
        else
        {
            roleAnimEvent.SwitchCloth(this);
        }
        //change mouth or glass
        setGlassAndMouth(_index);

        IList<string> _clothInfoLst;
        // FIRST has no accessories, so the method stops here, before the pendent lookup and before
        // setEffScale.
        if (_index == CLOTH_INDEX_TYPE.FIRST)
        {
            return;
        }
        _clothInfoLst = Singleton<ClothPendentInfoManager>.Instance.GetClothPendentSprList(RoleType, _index);
        for (int i = 0; i < _clothInfoLst.Count; ++i)
        {
            int _rootIndex = -1;
            for (int j = 0; j < HeroSuitRoot.Count; ++j)
            {
                // Names are trimmed both for matching mounts and for the prefab path, since table
                // cells may carry surrounding whitespace or a carriage return.
                if (HeroSuitRoot[j].name == _clothInfoLst[i].Trim())
                {
                    _rootIndex = j;
                    break;
                }
            }
            // A listed name with no matching mount is logged and skipped so the remaining
            // accessories still appear.
            if (_rootIndex == -1)
            {
                Debug.LogError("could not found pendent: " + _clothInfoLst[i].Trim() + ", but the CSV has it !!!!!");
                continue;
            }
            // An empty mount gets its prefab loaded from Prefabs/Suits and instantiated; later
            // changes find that child and just reactivate it.
            if (HeroSuitRoot[_rootIndex].transform.childCount == 0)
            {
                //如果是妈妈，并且不是第二套极限，查看是否有武器
                if (RoleType == HeroType.BHMother && _index != CLOTH_INDEX_TYPE.SECOND)
                {
                    // A weapon already parked at a run slot is shown instead; the remaining
                    // accessories and setEffScale still follow.
                    if (motherRunWeaponPos[(_index == CLOTH_INDEX_TYPE.FOURTH) ? 0 : 1].transform.childCount != 0)
                    {
                        // FOURTH uses run slot 0 and every other suit run slot 1.
                        motherRunWeaponPos[(_index == CLOTH_INDEX_TYPE.FOURTH) ? 0 : 1].transform.GetChild(0).gameObject.SetActive(true);
                        continue;
                    }
                }
                GameObject _prefab = Resources.Load<GameObject>("Prefabs/Suits/" + _clothInfoLst[i].Trim());
                // Created at the prefab's rotation, then parented and reset to the mount's origin
                // with unit scale so the mount alone places it.
                GameObject _pendent = (GameObject)Instantiate(_prefab, Vector3.zero, _prefab.transform.localRotation);
                _pendent.transform.parent = HeroSuitRoot[_rootIndex].transform;
                _pendent.transform.localPosition = Vector3.zero;
                _pendent.transform.localEulerAngles = Vector3.zero;
                _pendent.transform.localScale = Vector3.one;
            }
            else
            {
                HeroSuitRoot[_rootIndex].transform.GetChild(0).gameObject.SetActive(true);
            }
        }
        // Runs after all accessories exist so new ones are scaled too; outside the game the scale
        // goes back to 1, even while the upgrade flag is set.
        setEffScale(_inGame);
    }


    /// <summary>
    /// Only XiaoMing and BHFather react: XiaoMing's glasses hide in FOURTH, BHFather's in THIRD,
    /// and BHFather also gets a random mouth from an ExpressionLogic on the same object.
    /// </summary>
    void setGlassAndMouth(CLOTH_INDEX_TYPE _index)
    {
        if (glassObj == null)
        {//npc remove the gameobject
            return;
        }
        if (RoleType == HeroType.XiaoMing)
        {
            glassObj.SetActive(_index != CLOTH_INDEX_TYPE.FOURTH);
        }
        else if (RoleType == HeroType.BHFather)
        {
            glassObj.SetActive((_index != CLOTH_INDEX_TYPE.THIRD));

            //face
            GetComponent<ExpressionLogic>().RandomChangeMouth(RoleType);
        }
    }

    void setClothSEff(bool _show)
    {
        for (int i = 0; i < clothSEff.Length; ++i)
        {
            clothSEff[i].SetActive(_show);
        }
    }
    /// <summary>
    /// Fail-pose weapon slot; motherFailWeapon keeps the weapon last moved there so
    /// RestoreWeaponInHand can detach it.
    /// </summary>
    [SerializeField]
    private GameObject motherFailPos;
    Transform motherFailWeapon;
    //用于更改手持武器scale
    public void SwitchWeaponInHand(bool _isS)
    {
        // The weapon is searched for only in the S case and only when the parent is tagged Player;
        // otherwise the one found earlier is reused. The parent must exist when _isS is true.
        if (_isS && transform.parent.CompareTag("Player"))
        {
            motherFailWeapon = getWeapon(_isS, "Mom_Queen_Weapon", "Mom_Toona_Umbrella");
        }

        // Nothing moves unless _isS is true and a weapon is known; the weapon is then shown and
        // reset to the fail slot's origin.
        if (motherFailWeapon != null && _isS)
        {
            motherFailWeapon.gameObject.SetActive(true);
            motherFailWeapon.parent = motherFailPos.transform;
            motherFailWeapon.localPosition = Vector3.zero;
            motherFailWeapon.localEulerAngles = Vector3.zero;
            motherFailWeapon.localScale = Vector3.one;
        }
    }

    public void RestoreWeaponInHand(bool _isS)
    {
        // Leaves the weapon hidden at the scene root, still referenced by motherFailWeapon.
        if (motherFailWeapon != null && _isS)
        {
            motherFailWeapon.transform.parent = null;
            motherFailWeapon.gameObject.SetActive(false);
        }
    }

    //获取武器信息
    private Transform getWeapon(bool _isS, string _weaponS = "Mom_Queen_Weapon", string _weaponA = "Mom_Toona_Umbrella")
    {
        string _name = _isS ? _weaponS : _weaponA;
        Transform _child = null;
        for (int i = 0; i < HeroSuitRoot.Count; ++i)
        {
            if (HeroSuitRoot[i].name == _name)
            {
                if (HeroSuitRoot[i].transform.childCount != 0)
                {
                    _child = HeroSuitRoot[i].transform.GetChild(0);
                    break;
                }
            }
        }
        if (_child == null)
        {
            int _index = _isS ? 0 : 1;
            if (motherRunWeaponPos[_index].transform.childCount != 0)
            {
                _child = motherRunWeaponPos[_index].transform.GetChild(0);
            }
        }
        return _child;
    }

    //给妈妈用
    //更改武器位置
    [SerializeField]
    private GameObject[] motherRunWeaponPos;
    /// <summary>
    /// In both slot arrays, index 0 is for the S weapon and index 1 for the other.
    /// </summary>
    [SerializeField]
    private GameObject[] motherAttackWeaponPos;
    //_isS: abberation
    public void SetMotherWeaponPos(bool _isRun, bool _isS)
    {
        // Returns quietly when either array is unassigned, and with just a log when no weapon is
        // found.
        if (motherRunWeaponPos == null || motherAttackWeaponPos == null)
            return;
        Transform _child = getWeapon(_isS, "Mom_Queen_Weapon", "Mom_Toona_Umbrella");
        if (_child == null)
        {
            Debug.Log("still is null !!!");
            return;
        }

        // The weapon moves from wherever getWeapon found it to the run or attack slot of its
        // variant and is reset to that slot's origin.
        int _index = _isS ? 0 : 1;
        if (_isRun)
        {
            _child.parent = motherRunWeaponPos[_index].transform;
        }
        else
        {
            _child.parent = motherAttackWeaponPos[_index].transform;
        }
        _child.localPosition = Vector3.zero;
        _child.localEulerAngles = Vector3.zero;
        _child.localScale = Vector3.one;
    }

    //超大联动调整粒子scale
	struct scaleInfo
	{
		public float gameScale;
		public float upgradeScale;
		public float characterScale;

		public scaleInfo(float _game, float _upgrade, float _chara)
		{
			gameScale = _game;
			upgradeScale = _upgrade;
			characterScale = _chara;
		}
	}
	/// <summary>
	/// Indexed by RoleType only when a scaler is found and the mode is game or upgrade; a hero
	/// absent here then throws KeyNotFoundException.
	/// </summary>
	static readonly IDictionary<int, scaleInfo> scaleMap = new Dictionary<int, scaleInfo>()
	{
		{ HeroType.BHSon, new scaleInfo(0.55f, 0.55f, 1)},
		{ HeroType.BHFather, new scaleInfo(0.5f, 0.55f, 1)},
		{ HeroType.BHMother, new scaleInfo(0.55f, 0.55f, 1)},
		{ HeroType.Sugar, new scaleInfo(0.55f, 0.55f, 1)},
		{ HeroType.XiaoMing, new scaleInfo(0.6f, 0.55f, 1)},
		{ HeroType.MeiXian, new scaleInfo(0.51f, 0.55f, 1)},
		{ HeroType.IronFaceMan, new scaleInfo(0.55f, 0.55f, 1)},
		{ HeroType.Panada, new scaleInfo(0.72f, 0.55f, 1)},
	};

    /// <summary>
    /// In-game mode wins over upgrade mode, and neither means scale 1; BHFather, for example, gets
    /// 0.5 in game and 0.55 in upgrade.
    /// </summary>
    private void setEffScale(bool _inGame, bool _inUpgrade = false)
    {
        for (int i = 0; i < HeroSuitRoot.Count; ++i)
        {
            if (HeroSuitRoot[i].transform.childCount != 0)
            {
                ParticleScaler_cloth _scaler =
                    HeroSuitRoot[i].transform.GetChild(0).gameObject.GetComponent<ParticleScaler_cloth>();
                if (_scaler != null)
                {
                    if (_inGame)
                    {
                        _scaler.particleScale = scaleMap[RoleType].gameScale;
                    }
                    else if (_inUpgrade)
                    {
                        _scaler.particleScale = scaleMap[RoleType].upgradeScale;
                    }
                    else
                    {
                        _scaler.particleScale = 1.0f;
                    }
                }
            }
        }

        for (int i = 0; i < clothSEff.Length; ++i)
        {
            ParticleScaler_cloth _scaler = clothSEff[i].GetComponent<ParticleScaler_cloth>();
            if (_scaler != null)
            {
                if (_inGame)
                {
                    // In game an effect object named Dad_HeadFire is also switched off;
                    // setClothSEff switches it back on in the FOURTH suit.
                    if ("Dad_HeadFire" == _scaler.gameObject.name)
                    {
                        _scaler.gameObject.SetActive(false);
                    }
                    _scaler.particleScale = scaleMap[RoleType].gameScale;
                }
                else if (_inUpgrade)
                {
                    _scaler.particleScale = scaleMap[RoleType].upgradeScale;
                }
                else
                {
                    _scaler.particleScale = 1.0f;
                }
            }
        }
    }

    /// <summary>
    /// True while upgrade scales are applied; SetUpgradeScale and ResetCharacterScale read and flip
    /// it.
    /// </summary>
    bool lastBeInUpdate = false;
    public void SetUpgradeScale()
    {
        // ResetCharacterScale runs first and always leaves the flag false, so upgrade scales are
        // always reapplied, passing through 1 when they were already set.
        ResetCharacterScale();
        if (!lastBeInUpdate)
        {
            lastBeInUpdate = true;
            setEffScale(false, true);
        }
    }

    public void ResetCharacterScale()
    {
        if (lastBeInUpdate)
        {
            lastBeInUpdate = false;
            setEffScale(false, false);
        }
    }

    #region IHeroAnim implementation

    /// <summary>
    /// Appear2 for BHSon in FOURTH, BHMother in THIRD or FOURTH, and IronFaceMan in FIFTH; Appear
    /// for anything else.
    /// </summary>
    public string GetAppearAnim()
    {
        if (RoleType == HeroType.BHSon && CurClothIndexType == CLOTH_INDEX_TYPE.FOURTH)
        {
            return "Appear2";
        }
        if (RoleType == HeroType.BHMother)
        {
            if (CurClothIndexType == CLOTH_INDEX_TYPE.THIRD || CurClothIndexType == CLOTH_INDEX_TYPE.FOURTH)
            {
                return "Appear2";
            }
        }
        if (RoleType == HeroType.IronFaceMan && CurClothIndexType == CLOTH_INDEX_TYPE.FIFTH)
        {
            return "Appear2";
        }
        return "Appear";
    }

    public string GetJokeAnim(bool _inLevel = false)
    {
        // Integer Random.Range excludes the upper bound, so this picks 1 or 2, and the special
        // suits (those of GetAppearAnim) pick 3 or 4; inside a level the result is fixed at Joke4
        // for special suits and Joke1 otherwise.
        int _rand = Random.Range(1, 3);
        if (RoleType == HeroType.BHMother)
        {
            if (CurClothIndexType == CLOTH_INDEX_TYPE.THIRD || CurClothIndexType == CLOTH_INDEX_TYPE.FOURTH)
            {
                _rand = Random.Range(3, 5);
                return _inLevel ? "Joke4" : ("Joke" + _rand);
            }
        }
        if (RoleType == HeroType.BHSon && CurClothIndexType == CLOTH_INDEX_TYPE.FOURTH)
        {
            _rand = Random.Range(3, 5);
            return _inLevel ? "Joke4" : ("Joke" + _rand);
        }
        if (RoleType == HeroType.IronFaceMan && CurClothIndexType == CLOTH_INDEX_TYPE.FIFTH)
        {
            _rand = Random.Range(3, 5);
            return _inLevel ? "Joke4" : ("Joke" + _rand);
        }
        return _inLevel ? "Joke1" : ("Joke" + _rand);
    }

    public string GetIdleAnim()
    {
        if (RoleType == HeroType.IronFaceMan && CurClothIndexType == CLOTH_INDEX_TYPE.FIFTH)
        {
            return "Iron_Idle";
        }
        return "Idle";
    }

    public string GetAttackAnim()
    {
        // The special set differs here: IronFaceMan FIFTH and BHMother THIRD or FOURTH give
        // attack3 or attack4, BHSon FOURTH does not; the rest get attack1 or attack2.
        int _rand = Random.Range(1, 3);
        if (RoleType == HeroType.IronFaceMan && CurClothIndexType == CLOTH_INDEX_TYPE.FIFTH
                || RoleType == HeroType.BHMother &&
                             (CurClothIndexType == CLOTH_INDEX_TYPE.THIRD || CurClothIndexType == CLOTH_INDEX_TYPE.FOURTH)
           )
        {
            _rand = Random.Range(3, 5);
        }

        return "attack" + _rand;
    }

    public void OnClothChangedPlayJoke()
    {
        // Needs a DynamicAnimControl4Hero on the same object; the suit setter calls this for
        // IronFaceMan on a change.
        GetComponent<DynamicAnimControl4Hero>().CrossFade(GetJokeAnim());
    }
    #endregion
}
