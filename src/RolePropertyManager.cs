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
}
