using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Reads config tables from the text assets under CSV/. The first line names the columns; each
/// further line is one row, its cells separated by ','. A column fills the public field or
/// property of the same name; columns without one are skipped.
/// </summary>
public static class CSVTools
{
    /// <summary>
    /// Rows in file order. Lines are split at '\n' only, so with CRLF files the last cell of a row
    /// keeps its '\r'. Text cells are taken as they are; other cells are trimmed and an empty one
    /// leaves the member at its default. Enum cells may give the name or the number.
    /// </summary>
    public static IList<TM> LoadAndAnalyse<TM>(string _path) where TM : new()
    {
        TextAsset _asset = Resources.Load<TextAsset>(_path);
        string[] _lines = _asset.text.Split('\n');
        string[] _header = _lines[0].Split(',');
        MemberInfo[] _members = new MemberInfo[_header.Length];
        for (int i = 0; i < _header.Length; i++)
        {
            MemberInfo[] _found = typeof(TM).GetMember(_header[i].Trim(), MemberTypes.Field | MemberTypes.Property, BindingFlags.Public | BindingFlags.Instance);
            _members[i] = _found.Length > 0 ? _found[0] : null;
        }

        IList<TM> _rows = new List<TM>();
        for (int i = 1; i < _lines.Length; i++)
        {
            if (_lines[i].Trim().Length == 0)
                continue;
            string[] _cells = _lines[i].Split(',');
            object _row = new TM();
            for (int j = 0; j < _members.Length && j < _cells.Length; j++)
            {
                if (_members[j] == null)
                    continue;
                FieldInfo _field = _members[j] as FieldInfo;
                PropertyInfo _property = _members[j] as PropertyInfo;
                Type _type = _field != null ? _field.FieldType : _property.PropertyType;
                if (_type != typeof(string) && _cells[j].Trim().Length == 0)
                    continue;
                object _value = convert(_cells[j], _type);
                if (_field != null)
                    _field.SetValue(_row, _value);
                else
                    _property.SetValue(_row, _value);
            }
            _rows.Add((TM)_row);
        }
        return _rows;
    }

    private static object convert(string _cell, Type _type)
    {
        if (_type == typeof(string))
            return _cell;
        if (_type.IsEnum)
            return Enum.Parse(_type, _cell.Trim());
        return Convert.ChangeType(_cell.Trim(), _type, CultureInfo.InvariantCulture);
    }
}
