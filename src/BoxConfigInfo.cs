/*
 * Groups box rows into one BoxConfig per BoxType, each row filed under its ChipType; a later row
 * with the same box and chip type overwrites the earlier one.
 */
using System.Collections.Generic;

/// <summary>
/// The boxes of CSV/Box by BoxType.
/// </summary>
public class BoxConfigInfo
{
    public IDictionary<BoxType, BoxConfig> ConfigInfoMap { get; private set; } = new Dictionary<BoxType, BoxConfig>();

    public BoxConfigInfo(IList<BoxItemInfo> _rowLst)
    {
        for (int i = 0; i < _rowLst.Count; i++)
        {
            if (!ConfigInfoMap.ContainsKey(_rowLst[i].BoxType))
                ConfigInfoMap[_rowLst[i].BoxType] = new BoxConfig();
            ConfigInfoMap[_rowLst[i].BoxType].BoxInfoMap[_rowLst[i].ChipType] = _rowLst[i];
        }
    }
}
