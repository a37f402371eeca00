using System;
using System.Collections.Generic;

/// <summary>
/// The road pieces of CSV/RoadInfo by RoadID, read on first use.
/// </summary>
public class RoadInfoManager
{
    private static RoadInfoManager _singleton;

    public static RoadInfoManager GetSingleton()
    {
        if (null == _singleton)
        {
            _singleton = new RoadInfoManager();
        }
        return _singleton;
    }

    private IDictionary<RoadID, RoadInfo> roadInfoMap = new Dictionary<RoadID, RoadInfo>();

    RoadInfoManager()
    {
        IList<RoadInfo> lst = CSVTools.LoadAndAnalyse<RoadInfo>("CSV/RoadInfo");
        for (int i = 0; i < lst.Count; i++)
        {
            // A later row with the same ID replaces the earlier one.
            roadInfoMap[lst[i].RoadId] = lst[i];
        }
    }

    /// <summary>
    /// An id without a row throws: every track of the rank pools and the level lists needs one.
    /// </summary>
    public RoadInfo GetRoadInfo(RoadID _id)
    {
        RoadInfo info;
        if (!roadInfoMap.TryGetValue(_id, out info))
        {
            throw new Exception("No RoadInfo:\t" + (int)_id);
        }
        return info;
    }
}
