using System.Collections.Generic;

/// <summary>
/// The level table (CSV/LevelConfig), read on first use.
/// </summary>
public class BoxContentManager
{
    private IDictionary<int, LevelConfig> _levelInfoMap;
    private IDictionary<int, LevelConfig> levelInfoMap
    {
        get
        {
            if (null == _levelInfoMap)
            {
                _levelInfoMap = new Dictionary<int, LevelConfig>();
                IList<LevelConfig> lst = CSVTools.LoadAndAnalyse<LevelConfig>("CSV/LevelConfig");
                for (int i = 0; i < lst.Count; i++)
                {
                    _levelInfoMap[lst[i].LevelID] = lst[i];
                }
            }
            return _levelInfoMap;
        }
    }

    /// <summary>
    /// Null for a level id without a row (callers test for it).
    /// </summary>
    public LevelConfig GetLevelInfo(int _levelId)
    {
        LevelConfig info;
        levelInfoMap.TryGetValue(_levelId, out info);
        return info;
    }
}
