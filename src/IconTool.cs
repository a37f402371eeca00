using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// Sprite names of the icons: role chips, role heads, the "new role" title and the PK champion
/// cups. Where a number has no icon, the name passed as default is given back.
/// </summary>
public static class IconTool
{
    /// <summary>
    /// The chips of the roles (the same sprites as the mail awards).
    /// </summary>
    private static readonly IDictionary<StudyItemType, string> chipIconMap = new Dictionary<StudyItemType, string>()
    {
        { StudyItemType.PanadaChip, "Fragment_Panda" },
        { StudyItemType.SugarChip, "Fragment_Mianhuatang" },
        { StudyItemType.XiaoMingChip, "Fragment_Xiaoming" },
        { StudyItemType.MotherChip, "Fragment_Mum" },
        { StudyItemType.FatherChip, "Fragment_Dad" },
        { StudyItemType.MeiXianChip, "Fragment_Meixian" },
    };

    /// <summary>
    /// The champion cup of each PK stage (PKProgressInfo's model id).
    /// </summary>
    private static readonly IDictionary<int, string> championIconMap = new Dictionary<int, string>()
    {
        { 1, "Icon_Kindergarten" },
        { 2, "Icon_Primary school" },
        { 3, "Icon_Middle school" },
        { 4, "Icon_University" },
    };

    public static string GetIconName(StudyItemType _chip)
    {
        return chipIconMap[_chip];
    }

    /// <summary>
    /// The role's head, "Head_" and the role's name ("Head_BHSon").
    /// </summary>
    public static string GetRoleIconName(int _role, string _default)
    {
        string _name = HeroType.GetNameByType(_role);
        return _name == null ? _default : "Head_" + _name;
    }

    /// <summary>
    /// The title shown when the role is offered as new ("Text_NewRole_BHSon").
    /// </summary>
    public static string GetNewRoleIconName(int _role, string _default)
    {
        string _name = HeroType.GetNameByType(_role);
        return _name == null ? _default : "Text_NewRole_" + _name;
    }

    public static string GetChampionIconName(int _modelID, string _default)
    {
        string _name;
        return championIconMap.TryGetValue(_modelID, out _name) ? _name : _default;
    }
}
