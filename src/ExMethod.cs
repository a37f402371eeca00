using System;
using System.Collections.Generic;

/// <summary>
/// Extension and helper methods the scripts share.
/// </summary>
public static class ExMethod
{
    /// <summary>
    /// A time span as text: at most _partCount parts from the largest non-zero unit (days, hours,
    /// minutes, seconds), with unit words when _withUnit, else as "hh:mm:ss"-like digits.
    /// </summary>
    public static string GetTimeStr(this TimeSpan _span, int _partCount, bool _withUnit)
    {
        if (_span < TimeSpan.Zero)
            _span = TimeSpan.Zero;
        int[] values = { _span.Days, _span.Hours, _span.Minutes, _span.Seconds };
        string[] units = { "天", "小时", "分", "秒" };
        int first = 0;
        while (first < values.Length - 1 && values[first] == 0)
            first++;
        List<string> parts = new List<string>();
        for (int i = first; i < values.Length && parts.Count < _partCount; i++)
            parts.Add(_withUnit ? values[i] + units[i] : values[i].ToString("00"));
        return string.Join(_withUnit ? "" : ":", parts);
    }
}
