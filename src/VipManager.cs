/*
 * Loads the VIP level table and the per-level item table from CSV in its private constructor, then
 * answers lookups over them for Singleton<VipManager>.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VipManager
{
    IList<Vip> vipLst;
    IList<VipItems> vipItemsLst;

    private VipManager()
    {
        vipLst = CSVTools.LoadAndAnalyse<Vip>("CSV/VIP");
        vipItemsLst = CSVTools.LoadAndAnalyse<VipItems>("CSV/VIP_Items");
    }

    /// <summary>
    /// Returns the first row whose CurVipLevel matches. When no row matches, it returns a new
    /// default Vip, never null.
    /// </summary>
    public Vip GetVipByLevel(int _level)
    {
        for(int i = 0; i < vipLst.Count;++i)
        {
            if(vipLst[i].CurVipLevel == _level)
            {
                return vipLst[i];
            }
        }
        return new Vip();
    }

    /// <summary>
    /// Counts rows, so levels are taken to run from 0 to Count-1; four rows give 3.
    /// </summary>
    public int GetMaxVipLevel()
    {
        return vipLst.Count - 1;
    }

    /// <summary>
    /// Gathers every item row whose Index equals the level. For example, rows for Index 2 with
    /// IBPlane 3 and IBDash 1 give {IBPlane: 3, IBDash: 1}. A second row with the same type for one
    /// level makes Add throw.
    /// </summary>
    public IDictionary<ChipType, int> GetVipAward(Vip _vip)
    {
        IDictionary<ChipType, int> vipAwardMap = new Dictionary<ChipType, int>();
        for (int i = 0; i < vipItemsLst.Count; i++)
        {
            if (vipItemsLst[i].Index == _vip.CurVipLevel)
            {
                vipAwardMap.Add(vipItemsLst[i].ItemType, vipItemsLst[i].ItemCount);
            }
        }
        return vipAwardMap;
    }
}
