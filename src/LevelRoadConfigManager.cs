using System;
using System.Collections.Generic;

/// <summary>
/// The level being played and the road lists of every level (CSV/LevelRoadConfig).
/// </summary>
public class LevelRoadConfigManager
{
    private IList<LevelRoadConfig> _levelRoadLst;
    private IList<LevelRoadConfig> levelRoadLst
    {
        get
        {
            if (null == _levelRoadLst)
            {
                _levelRoadLst = CSVTools.LoadAndAnalyse<LevelRoadConfig>("CSV/LevelRoadConfig");
            }
            return _levelRoadLst;
        }
    }

    public int CurLevelId
    {
        get;
        private set;
    }

    /// <summary>
    /// The level chosen to be played next.
    /// </summary>
    public void InitLevelInfo(int _levelId)
    {
        CurLevelId = _levelId;
    }

    /// <summary>
    /// The level's roads for the series; a series the level lacks falls back to the level's
    /// first row, and a level without rows throws.
    /// </summary>
    public LevelRoadConfig GetLevelRoadInfo(int _levelId, int _series)
    {
        LevelRoadConfig first = null;
        for (int i = 0; i < levelRoadLst.Count; i++)
        {
            if (levelRoadLst[i].LevelID != _levelId)
            {
                continue;
            }
            if (levelRoadLst[i].Series == _series)
            {
                return levelRoadLst[i];
            }
            if (null == first)
            {
                first = levelRoadLst[i];
            }
        }
        if (null == first)
        {
            throw new Exception("No LevelRoadConfig:\t" + _levelId);
        }
        return first;
    }
}
