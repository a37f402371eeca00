using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// A hero's state as the player has it: owned or not, and the levels of its properties (RolePropertyType),
/// kept in storage ("HeroState&lt;hero&gt;", "HeroProperty&lt;hero&gt;_&lt;property&gt;"). Levels start at 1.
/// </summary>
public class RoleRunningInfo
{
    public int RoleType { get; private set; }
    public HERO_STATE HeroState { get; private set; }

    private readonly IDictionary<int, int> propertyLevelMap = new Dictionary<int, int>();

    public RoleRunningInfo(int _roleType, HERO_STATE _defaultState)
    {
        RoleType = _roleType;
        HeroState = (HERO_STATE)LocalInfoLogic.m_pIns.GetInt("HeroState" + _roleType, (int)_defaultState);
    }

    public void ChangeState(HERO_STATE _state)
    {
        HeroState = _state;
        LocalInfoLogic.m_pIns.SetInt("HeroState" + RoleType, (int)_state);
    }

    public int GetPropertyLevel(int _propertyType)
    {
        int level;
        if (!propertyLevelMap.TryGetValue(_propertyType, out level))
        {
            level = LocalInfoLogic.m_pIns.GetInt("HeroProperty" + RoleType + "_" + _propertyType, 1);
            propertyLevelMap[_propertyType] = level;
        }
        return level;
    }

    /// <summary>
    /// Raises the property to _level and stores it; a higher level stays.
    /// </summary>
    public void UpdateAndSavePropertyToFull(int _propertyType, int _level)
    {
        if (GetPropertyLevel(_propertyType) >= _level)
            return;
        propertyLevelMap[_propertyType] = _level;
        LocalInfoLogic.m_pIns.SetInt("HeroProperty" + RoleType + "_" + _propertyType, _level);
    }
}
