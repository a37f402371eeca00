using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene script holding the heroes' settings from CSV/NewRoleConfig.
/// </summary>
public class RolePropertyManager : MonoBehaviour
{
    public static RolePropertyManager m_pIns = null;

    private IList<NewRoleConfig> roleConfigLst;

    void Awake()
    {
        m_pIns = this;
        roleConfigLst = CSVTools.LoadAndAnalyse<NewRoleConfig>("CSV/NewRoleConfig");
    }

    /// <summary>
    /// The highest level the hero can reach; 0 for a number that is no hero.
    /// </summary>
    public int GetMaxRoleLevel(int _roleType)
    {
        for (int i = 0; i < roleConfigLst.Count; i++)
        {
            if (roleConfigLst[i].RoleType == _roleType)
                return roleConfigLst[i].MaxLevel;
        }
        return 0;
    }

    /// <summary>
    /// The hero's row; null for a number that is no hero.
    /// </summary>
    public NewRoleConfig GetRoleConfig(int _roleType)
    {
        for (int i = 0; i < roleConfigLst.Count; i++)
        {
            if (roleConfigLst[i].RoleType == _roleType)
                return roleConfigLst[i];
        }
        return null;
    }

    /// <summary>
    /// Every hero's row, in table order.
    /// </summary>
    public IList<NewRoleConfig> RoleConfigLst
    {
        get { return roleConfigLst; }
    }

    public string GetRoleName(int _roleType)
    {
        return GetRoleConfig(_roleType).RoleName;
    }

    /// <summary>
    /// The hero is unlocked by collecting chips.
    /// </summary>
    public bool ContainsChip(int _roleType)
    {
        NewRoleConfig cfg = GetRoleConfig(_roleType);
        return cfg != null && cfg.RoleChip != StudyItemType.WHEEL_CONTI_NATION;
    }

    /// <summary>
    /// The heroes this chip unlocks.
    /// </summary>
    public IList<int> GetHeroTypeByChipType(StudyItemType _chip)
    {
        IList<int> heroLst = new List<int>();
        for (int i = 0; i < roleConfigLst.Count; i++)
        {
            if (roleConfigLst[i].RoleChip == _chip)
                heroLst.Add(roleConfigLst[i].RoleType);
        }
        return heroLst;
    }

    /// <summary>
    /// The level the hero's unlocked outfits allow (each outfit grade opens levels up to its
    /// ClothStarLevel), never above its max level.
    /// </summary>
    public int GetTrueMaxRoleLevel(int _roleType)
    {
        int level = 0;
        CLOTH_INDEX_TYPE[] suits = { CLOTH_INDEX_TYPE.SECOND, CLOTH_INDEX_TYPE.THIRD, CLOTH_INDEX_TYPE.FOURTH, CLOTH_INDEX_TYPE.FIFTH };
        for (int i = 0; i < suits.Length; i++)
        {
            if (Singleton<SuitManager>.Instance.SuitIsUnlock(_roleType, suits[i]))
                level = Mathf.Max(level, Singleton<ClothStarLevelInfo>.Instance.getUpdateLevel(suits[i]));
        }
        return Mathf.Min(level, GetMaxRoleLevel(_roleType));
    }
}
