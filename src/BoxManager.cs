using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene script for the reward boxes of CSV/Box: a draw picks one reward by weight.
/// </summary>
public class BoxManager : MonoBehaviour
{
    public static BoxManager m_pIns = null;

    public BoxConfigInfo ConfigInfo { get; private set; }

    void Awake()
    {
        m_pIns = this;
        ConfigInfo = new BoxConfigInfo(CSVTools.LoadAndAnalyse<BoxItemInfo>("CSV/Box"));
    }

    /// <summary>
    /// One reward of the box and its count, each reward as likely as its weight.
    /// </summary>
    public KeyValuePair<ChipType, int> Rnd(BoxType _boxType)
    {
        IDictionary<ChipType, BoxItemInfo> infoMap = ConfigInfo.ConfigInfoMap[_boxType].BoxInfoMap;
        int total = 0;
        foreach (BoxItemInfo info in infoMap.Values)
            total += info.Weight;
        int pick = Random.Range(0, total);
        BoxItemInfo picked = null;
        foreach (BoxItemInfo info in infoMap.Values)
        {
            picked = info;
            if (pick < info.Weight)
                break;
            pick -= info.Weight;
        }
        return new KeyValuePair<ChipType, int>(picked.ChipType, picked.Count);
    }
}
