/*
 * Swaps the hero model under this object's transform for a role ID. Replaced models are
 * deactivated and kept in cacheMap by upper-case name up to the first "(", then reused when that
 * ID returns; otherwise the model is instantiated from Resources. After a switch it raises
 * OnModelChangeEvent, copies references from the model's RoleAnimEvent into the public fields and
 * into RoleControl and SpeedManager, resets position and rotation, and shows or hides the wing.
 * Awake must have run, as ModelRoot is set there.
 */
using System;
using System.Collections.Generic;
using MyTools;
using GameLogicNew;
using UnityEngine;

public class ModelLogic : MonoBehaviour
{
    [HideInInspector]
    public Transform ModelRoot;//角色模型根节点 相当于_RolePosObj
    [HideInInspector]
    public GameObject CurrentModel;//有孔龙模型
    [HideInInspector]
    public Renderer[] CurrentRenderer;//有空龙Renderer
    [HideInInspector]
    public GameObject CurrentLaserEffect;//当前英雄的激光特效
    [HideInInspector]
    public Transform CurrentRolePosTransform;
    [HideInInspector]
    public RoleAnimEvent CurrentAnimEvent;
    ExpressionLogic expressionLogicObj;

    [HideInInspector]
    public Transform CurrentHPTipTrans;

    public static event Action<GameObject> OnModelChangeEvent;

    /// <summary>
    /// Inactive hero models keyed by upper-case role ID.
    /// </summary>
    IDictionary<string, GameObject> cacheMap = new Dictionary<string, GameObject>();
    // Use this for initialization
    void Awake()
    {
        ModelRoot = this.transform;
    }

    public void InitRoleModel(string _roleID)
    {
        ModelRoot.localScale = Vector3.one;
        // Compared upper-cased, as the models are named, so the shown hero is not loaded again.
        if (CurrentModel != null && CurrentModel.name.StartsWith(_roleID.ToUpper()))
        {
            return;
        }
        // Upper-casing makes the ID match the cache keys and the prefab path.
        _roleID = _roleID.ToUpper();

        if (cacheMap.ContainsKey(_roleID))
        {
            if (CurrentModel != null)
            {
                CurrentModel.SetActive(false);
                // Instantiate names copies like "HERO(Clone)", so splitting at "(" gives back the
                // role ID as key.
                cacheMap.Add(CurrentModel.name.Split('(')[0], CurrentModel);
            }
            CurrentModel = cacheMap[_roleID];
            // The shown model leaves the cache and is re-added only when another replaces it.
            cacheMap.Remove(_roleID);
            CurrentModel.SetActive(true);
        }
        else
        {
            if (CurrentModel != null)
            {
                CurrentModel.SetActive(false);
                cacheMap.Add(CurrentModel.name.Split('(')[0], CurrentModel);
            }
            CurrentModel = (GameObject)Instantiate(Resources.Load("Prefabs/Hero/" + _roleID, typeof(GameObject)));
        }

        //这里是总的模型切换消息
        if (OnModelChangeEvent != null)
        {
            // Raised before the Current* fields below are updated, so handlers see the new model
            // but the previous renderer, animation and position references.
            OnModelChangeEvent(CurrentModel);
        }
        
        //角色模型坐标初始化
        RoleAnimEvent _roleAnim = CurrentModel.GetComponent<RoleAnimEvent>();

        SetHeroRender();

        CurrentAnimEvent = _roleAnim.m_RoleAnimEvent;
        CurrentLaserEffect = _roleAnim.m_LaserEffect;
        CurrentRolePosTransform = _roleAnim.m_RolePosObj;
        CurrentHPTipTrans = _roleAnim.HPTipRootTrans;

        
            // Points RoleControl's animation at the new model's.
            RoleControl.m_pIns.m_animation = _roleAnim.CurAnimDynamic;

        // Reparented first so the zero position and identity rotations are local to ModelRoot.
        CurrentModel.transform.parent = ModelRoot;
        CurrentModel.transform.localPosition = new Vector3(0, 0, 0);
        ModelRoot.transform.localRotation = Quaternion.identity;
        CurrentModel.transform.localRotation = Quaternion.identity;

        // The face reset is skipped while the previewed hero type is IronFaceMan.
        if (CharacterPanelLogic.m_pIns.PreSeeRoleType != RoleLogicNew.HeroType.IronFaceMan)
        {
            expressionLogicObj = CurrentModel.GetComponent<ExpressionLogic>();
            if(expressionLogicObj != null)
                expressionLogicObj.MadeAFaceReset();
        }

        //翅膀判断
        SetHeroWing();
    }

    /// <summary>
    /// 为玩家使用的角色设置renderer
    /// </summary>
    public void SetHeroRender()
    {
        // Clothing is switched before the renderer list is read, then the list is copied into an
        // array and handed to SpeedManager.
        RoleAnimEvent _roleAnim = CurrentModel.GetComponent<RoleAnimEvent>();
        _roleAnim.SwitchCloth(CurrentModel.GetComponent<HeroSuitManager>());

        var all = _roleAnim.GetModelRendererLst();

        CurrentRenderer = new Renderer[all.Count];
        for (int i = 0; i < all.Count; i++)
        {
            CurrentRenderer[i] = all[i];
        }

        SpeedManager.m_pIns.SetRenderer(CurrentRenderer);
       
    }

    /// <summary>
    /// 翅膀判定
    /// </summary>
    public void SetHeroWing()
    {
        // Uses the running data's current hero type, not the role ID last passed to InitRoleModel.
        if (GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType))
            CurHero.ShowHeroWing();
        else
            CurHero.HideHeroWing();
    }

    public void GameStart()
    {
        // Resets the ExpressionLogic kept from the last InitRoleModel that fetched one.
        if (expressionLogicObj != null)
            expressionLogicObj.MadeAFaceReset();
    }

    /// <summary>
    /// Looked up on each access; throws if no model has been loaded yet.
    /// </summary>
    public Hero CurHero { get { return this.CurrentModel.GetComponent<Hero>(); } }
}
