using System;
using System.ComponentModel;
using System.Reflection;

/// <summary>
/// Helpers for enum values.
/// </summary>
public static class EnumTool
{
    /// <summary>
    /// The text of the value's [Description], or its name when it has none.
    /// </summary>
    public static string GetDesc(this Enum _value)
    {
        FieldInfo _field = _value.GetType().GetField(_value.ToString());
        DescriptionAttribute _desc = _field == null ? null : _field.GetCustomAttribute<DescriptionAttribute>();
        return _desc == null ? _value.ToString() : _desc.Description;
    }

    /// <summary>
    /// Whether the item is a hero's chip (collecting enough unlocks the hero).
    /// </summary>
    public static bool IsRoleChip(this StudyItemType _item)
    {
        return _item >= StudyItemType.PanadaChip && _item <= StudyItemType.MeiXianChip;
    }
}
