/*
 * Displays the result of a two-role match. ShowResult sorts the two QinZiInfo records into a
 * former and a latter slot, fills the grade and name labels, and calls QinZiShowModel. That method
 * enlarges and stacks the two hero models and spawns a clone when both sides use the same role.
 * PlaySound and FailPlayAnim then start the winner and loser poses. Model indices are RoleType
 * minus one. The models are borrowed from CharacterManager, so formerModel, latterModel, their
 * saved scales and modelCopy have to be undone through ResetPoss or ModelAndCameraReset;
 * Invoke_StartQinZiLottory does this before it opens the slot panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class QinZiResultPanelLogic : BaseWin
{
    public UILabel[] GameGoalContext;

    public UILabel[] ResultName;
    public UILabel FormerResultNumber;
    public UILabel LatterResultNumber;


    public GameObject[] FormerPicObj;
    public GameObject[] LatterPicObj;
    public GameObject[] FormerNamePic;
    public GameObject[] LatterNamePic;

    public UILabel FormerRoleName;
    public UILabel LatterRoleName;

    public Animation GameResultAnim;
    public Animation[] WinAnim;

    public GameObject[] TimeShort;
    public Animation[] ScoreAnim;

	public GameObject[] FailLine;

    /// <summary>
    /// Scales the two models had before QinZiShowModel set them to 2; ModelAndCameraReset puts
    /// these back.
    /// </summary>
    private Vector3 formerModelOri = new Vector3(0, 0, 0);
    private Vector3 latterModelOri = new Vector3(0, 0, 0);

    public UISprite[] GoalIcon;

    /// <summary>
    /// -1 means no model index is held. When both sides share a role, latterModel stays -1 because
    /// the clone in modelCopy takes the latter place.
    /// </summary>
    int formerModel = -1;
    int latterModel = -1;
    private List<GameObject> roleModelCopyLst;

    private static QinZiResultPanelLogic _pIns = null;
    public static QinZiResultPanelLogic m_pIns
    {
        get
        {
            // _pIns is only assigned in Awake. The getter asks UILogic to register the panel and
            // then returns whatever _pIns holds, which stays null if no Awake has run.
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.QINZIRESULT_PANEL);
            }
            return _pIns;
        }

        private set { _pIns = value; }
    }
    private void Awake()
    {
        m_pIns = this;
        // The instance hides itself as soon as it wakes, so it stays hidden until a result is
        // shown.
        gameObject.SetActive(false);
    }

    public List<GameObject> RoleModelCopyLst
    {
        get
        {
            // Filled once, on first access, with the references HeroModelLst holds at that moment.
            // Later changes to HeroModelLst do not show up here.
            if (roleModelCopyLst == null)
            {
                roleModelCopyLst = new List<GameObject>();
                roleModelCopyLst.AddRange(RoleModel.m_pIns.HeroModelLst);
            }

            return roleModelCopyLst;
        }
    }
 

    private GameObject _roleRoot;

    private GameObject roleRoot
    {
        get
        {
            if (null == _roleRoot)
            {
                _roleRoot = RoleModel.m_pIns.gameObject;
            }

            return _roleRoot;
        }
    }

    public bool InQinZiShowModel = false;

    GameObject modelCopy;

    private FireworkEffectBase _curFireworkEffect;

    private FireworkEffectBase curFireworkEffect
    {
        get 
        {
            if (null == _curFireworkEffect)
            {
                _curFireworkEffect = GetComponent<FireworkEffectBase>();
            }
            return _curFireworkEffect;          
        }
    }

    public void QinZiShowModel(int _formerRoleType, int _latterRoleType, CLOTH_INDEX_TYPE _formerRoleCloth = CLOTH_INDEX_TYPE.FIRST, CLOTH_INDEX_TYPE _latterRoleCloth = CLOTH_INDEX_TYPE.FIRST)
    {
        // 保存摄像机位置 后面关闭界面重置使用
        CameraController.m_pIns.MainPanelRoleResetCamera();

        //调整摄像机位置
        CameraController.m_pIns.CharacterPanelRoleSetCamera();

		InQinZiShowModel = true;
		
        //更改角色大小
        this[_formerRoleType].SetActive(true);
        // The scale is read before it is overwritten, so the reset can return the model to its
        // normal size.
        formerModelOri = this[_formerRoleType].transform.localScale;
        formerModel = _formerRoleType;
        this[_formerRoleType].transform.localScale = new Vector3(2, 2, 2);
        // The former model stands high at y 2.62. The latter sits below, at -0.85 for a second
        // real model or -0.9 for the clone.
        this[_formerRoleType].transform.localPosition = new Vector3(1.2f, 2.62f, 0);

        HeroSuitManager m_formerHeroSuitManager = this[_formerRoleType].GetComponent<HeroSuitManager>();
        m_formerHeroSuitManager.ChangeSuit(_formerRoleCloth, false, false);
        // 兼容6款跳舞
        m_formerHeroSuitManager.SetUpgradeScale();

        

        // A single scene model cannot fill both places, so the latter place gets a new instance
        // under RoleModel's object. The pose component is added if the instance lacks one.
        if (_formerRoleType == _latterRoleType)
        {
            modelCopy = Instantiate(RoleModelCopyLst[_latterRoleType], Vector3.zero, RoleModelCopyLst[_latterRoleType].transform.localRotation) as GameObject;
            modelCopy.transform.parent = roleRoot.transform;
            modelCopy.transform.localScale = new Vector3(2, 2, 2);
            modelCopy.transform.localPosition = new Vector3(1.2f, -0.9f, 0);

            CharacterPanelRolePossAnim _characterPanelRolePossAnim = modelCopy.GetComponent<CharacterPanelRolePossAnim>();

            if (_characterPanelRolePossAnim == null)
            {
                _characterPanelRolePossAnim = modelCopy.AddComponent<CharacterPanelRolePossAnim>();
            }

            HeroSuitManager m_latterHeroSuitManager = modelCopy.GetComponent<HeroSuitManager>();
            m_latterHeroSuitManager.ChangeSuit(_latterRoleCloth, false, false);

            // Init takes a 1-based role number, so the 0-based index is raised by one. Both roles
            // are equal here, so _formerRoleType serves for the clone too.
            _characterPanelRolePossAnim.Init(_formerRoleType + 1, true);            
        }
        else
        {
            this[_latterRoleType].SetActive(true);
            latterModelOri = this[_latterRoleType].transform.localScale;
            latterModel = _latterRoleType;
            this[_latterRoleType].transform.localScale = new Vector3(2, 2, 2);
            this[_latterRoleType].transform.localPosition = new Vector3(1.2f, -0.85f, 0);

            HeroSuitManager m_latterHeroSuitManager = this[_latterRoleType].GetComponent<HeroSuitManager>();
            m_latterHeroSuitManager.ChangeSuit(_latterRoleCloth, false, false);
            // 兼容6款跳舞
            m_latterHeroSuitManager.SetUpgradeScale();
        }

        // The win sound waits for the firework component's EffectInterval instead of playing at
        // once.
        Singleton<InvokeManager>.Instance.Invoke(curFireworkEffect.EffectInterval, winSound);
    }

    private void winSound()
    {
        SoundController.m_pIns.PlaySoundByName("Effext_Win");
    }

    public void PlaySound(bool _isLatterFail, int _role,bool _same,bool _isNpc)
    { 
        // Plays the winner's pose. With shared roles the real model is the former, so
        // _isLatterFail true means the former won. Otherwise the winner is the latter clone in
        // modelCopy.
        if (_same)
        {
            if (_isLatterFail)
            {
                CharacterManager.m_pIns.GetPosAnim(_role).SetQinZi(_role + 1,_isNpc);
            }
            else
            {
                modelCopy.transform.GetComponent<CharacterPanelRolePossAnim>().SetQinZi(_role + 1, _isNpc);
            }	
        }
        else
        {
            CharacterManager.m_pIns.GetPosAnim(_role).SetQinZi(_role + 1, _isNpc);
        }
    }

    public void FailPlayAnim(bool _isLatterFail, int _failRole,bool _same,bool _isNpc)
    {
        // The mirror of PlaySound. If the latter did not fail, the loser is the former real model.
        // A failed latter uses the clone only when the roles are shared.
        if (_isLatterFail == false)
        {
            CharacterManager.m_pIns.GetPosAnim(_failRole).SetQinZiFail(_failRole + 1,_isNpc);
        }
        else
        {
            if (_same)
            {
                modelCopy.transform.GetComponent<CharacterPanelRolePossAnim>().SetQinZiFail(_failRole + 1, _isNpc);
            }
            else
            {
                CharacterManager.m_pIns.GetPosAnim(_failRole).SetQinZiFail(_failRole + 1, _isNpc);
            }
        }
    }

    public void ShowResult(bool _childWin,QinZiLogic.QinZiInfo _childInfo, QinZiLogic.QinZiInfo _parentInfo)
    {
        // The record with IsChild set always fills the former (upper) slot. The other record fills
        // the latter slot.
        QinZiLogic.QinZiInfo _former = _childInfo.IsChild ? _childInfo : _parentInfo;
        QinZiLogic.QinZiInfo _latter = _childInfo.IsChild ? _parentInfo : _childInfo;
        FormerResultNumber.SetText(_former.Grade);
        LatterResultNumber.SetText(_latter.Grade);
        FormerRoleName.SetText(RolePropertyManager.m_pIns.GetRoleName(_former.RoleType));
        LatterRoleName.SetText(RolePropertyManager.m_pIns.GetRoleName(_latter.RoleType));
        if (_childInfo.IsChild)
        {
            // For example, child RoleType 3, parent RoleType 5 and a child win give indices 2 and
            // 4. PlaySound(true, 2, false, false) calls SetQinZi(3) on pose 2, and
            // FailPlayAnim(true, 4, ...) calls SetQinZiFail(5) on pose 4.
            QinZiShowModel(_childInfo.RoleType - 1, _parentInfo.RoleType - 1, _childInfo.ClothType, _parentInfo.ClothType);
			curFireworkEffect.ShowEffect(_childWin);       
        }
        else
        {
            QinZiShowModel(_parentInfo.RoleType - 1, _childInfo.RoleType - 1, _parentInfo.ClothType, _childInfo.ClothType);
			// ShowEffect receives whether the former slot won. In this branch the parent holds
			// that slot, so the child flag is negated.
			curFireworkEffect.ShowEffect(!_childWin);
        }

        // Sameness is read from QinZiLogic's own ChildInfo and ParentInfo, not from the arguments,
        // so those must describe the same match.
        bool sameRole = QinZiLogic.m_pIns.ChildInfo.RoleType == QinZiLogic.m_pIns.ParentInfo.RoleType;
        if (_childWin)
        {
            PlaySound(_childInfo.IsChild, _childInfo.RoleType - 1, sameRole,false);
            FailPlayAnim(_childInfo.IsChild,_parentInfo.RoleType - 1, sameRole,false);
        }
        else
        {
            PlaySound(!_childInfo.IsChild, _parentInfo.RoleType - 1, sameRole,false);
            FailPlayAnim(!_childInfo.IsChild,_childInfo.RoleType - 1, sameRole,false);
        }
    }

    public GameObject QZSlot { get { return UILogic.m_pIns.GetQZLotteryPanel(); } }

    public void Invoke_StartQinZiLottory()
    {
        ResetPoss();

        QZSlot.SetActive(true);
        // Poses, models and camera are reset first, then the slot panel scrolls toward
        // QinZiLogic's ChildWin result.
        QZSlotManager.m_pIns.StartScroll(QinZiLogic.m_pIns.ChildWin);
    }


    /// <summary>
    /// Forwards to CharacterManager, so any index here addresses a shared scene hero.
    /// </summary>
    public GameObject this[int _index]
    {
        get
        {
            return CharacterManager.m_pIns[_index];
        }
    }

    public void ResetPoss()
    {
        // Runs before ModelAndCameraReset because that call sets formerModel and latterModel back
        // to -1.
        CharacterManager.m_pIns.GetPosAnim(formerModel).ResetQinZi();
        if (latterModel != -1)
        {
            CharacterManager.m_pIns.GetPosAnim(latterModel).ResetQinZi();
        }
		ModelAndCameraReset();
    }

	public void ModelAndCameraReset()
	{
        //调整摄像机位置
        CameraController.m_pIns.MainPanelRoleResetCamera();
        CameraController.m_pIns.CharacterPanelRoleSetCamera();

        // Every hero is hidden, not only the two shown, and modelCopy is destroyed. Destroy is
        // called inside the loop, once per hero.
        for (int i = 0; i < CharacterManager.m_pIns.GetHeroCount(); i++)
        {
            this[i].SetActive(false);
            Destroy(modelCopy);
        }

        // Sizes are restored only for indices still held; HeroSuitManager also undoes the upgrade
        // scale set during the show.
        if (formerModel != -1)
        {
            this[formerModel].transform.localScale = formerModelOri;
            this[formerModel].GetComponent<HeroSuitManager>().ResetCharacterScale();
        }
        if (latterModel != -1)
        {
            this[latterModel].transform.localScale = latterModelOri;
            this[latterModel].GetComponent<HeroSuitManager>().ResetCharacterScale();
        }
        // Clearing both indices makes a repeated reset skip the scale restore.
        formerModel = -1;
        latterModel = -1;
	}
}
