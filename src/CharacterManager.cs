using UnityEngine;

/// <summary>
/// Scene script showing the heroes on the menus, on RoleModel's models (index = hero type - 1):
/// the previewed hero in the character panel, with its wings at the max level or in the
/// full-level preview, and another player's hero in the rank details.
/// </summary>
public class CharacterManager : MonoBehaviour
{
    public static CharacterManager m_pIns = null;

    private CharacterBase characterBase;

    /// <summary>
    /// The hero the character panel shows.
    /// </summary>
    private int curRoleType = HeroType.BHSon;

    // The rank-detail hero waiting for ChangeModel.
    private int detailRoleType = HeroType.BHSon;
    private bool detailIsMaxLevel;
    private CLOTH_INDEX_TYPE detailCloth = CLOTH_INDEX_TYPE.FIRST;

    void Awake()
    {
        m_pIns = this;
    }

    public void Init(CharacterBase _characterBase)
    {
        characterBase = _characterBase;
        if (characterBase != null)
        {
            characterBase.ShowRoleType = curRoleType;
        }
    }

    public GameObject this[int _index]
    {
        get { return RoleModel.m_pIns.HeroModelLst[_index]; }
    }

    public int GetHeroCount()
    {
        return RoleModel.m_pIns.HeroModelLst.Count;
    }

    public CharacterPanelRolePossAnim GetPosAnim(int _index)
    {
        return RoleModel.m_pIns.HeroPosAnimLst[_index];
    }

    public void HideAll()
    {
        for (int i = 0; i < GetHeroCount(); i++)
        {
            this[i].SetActive(false);
        }
    }

    public void ShowCurHeroModel(int _roleType)
    {
        HideAll();
        curRoleType = _roleType;
        if (characterBase != null)
        {
            characterBase.ShowRoleType = _roleType;
        }
        this[_roleType - 1].SetActive(true);
        UpdatePreviewSee();
    }

    /// <summary>
    /// Brings the shown hero's look up to date: wings at the max level, or while the full-level
    /// preview ("ThisRoleClickFullLevel" + hero) is on.
    /// </summary>
    public void UpdatePreviewSee()
    {
        if (GameRunningData.m_pIns.RoleLevelMax(curRoleType) ||
            LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + curRoleType, 0) == 1)
        {
            ShowHeroWing();
        }
        else
        {
            HideHeroWing();
        }
    }

    public void ShowHeroWing()
    {
        this[curRoleType - 1].GetComponent<Hero>().ShowHeroWing();
    }

    public void HideHeroWing()
    {
        this[curRoleType - 1].GetComponent<Hero>().HideHeroWing();
    }

    public void HideThisHeroWing(int _roleType)
    {
        this[_roleType - 1].GetComponent<Hero>().HideHeroWing();
    }

    /// <summary>
    /// Keeps the hero of a rank entry for ChangeModel. _decorateInfo is its 1-based suit number.
    /// </summary>
    public void ShowHeroDetailInfoModel(int _roleType, bool _isMaxLevel, string _decorateInfo)
    {
        detailRoleType = _roleType;
        detailIsMaxLevel = _isMaxLevel;
        detailCloth = (CLOTH_INDEX_TYPE)(1 << (int.Parse(_decorateInfo) - 1));
    }

    /// <summary>
    /// Shows the rank entry's hero in its suit, with wings if it is at the max level.
    /// </summary>
    public void ChangeModel()
    {
        HideAll();
        GameObject _model = this[detailRoleType - 1];
        _model.SetActive(true);
        HeroSuitManager _suit = _model.GetComponent<HeroSuitManager>();
        if (_suit != null)
        {
            _suit.ChangeSuit(detailCloth, false, false);
        }
        if (detailIsMaxLevel)
        {
            _model.GetComponent<Hero>().ShowHeroWing();
        }
        else
        {
            _model.GetComponent<Hero>().HideHeroWing();
        }
    }
}
