/*
 * Builds the chest monster table on the first read of ChestMonsterConfig and caches it, keyed by
 * Id; when an Id repeats, the last row is kept.
 */
using System.Collections.Generic;

/// <summary>
/// The chest monster table (CSV/ChestMonster), read on first use.
/// </summary>
public class ChestMonsterManager
{
    public class Config
    {
        public IDictionary<int, ChestMonsterInfo> ChestMonsterInfoMap = new Dictionary<int, ChestMonsterInfo>();
    }

    private Config _chestMonsterConfig;
    public Config ChestMonsterConfig
    {
        get
        {
            if (null == _chestMonsterConfig)
            {
                // The config is cached before loading, so if the load throws, later reads get this
                // empty table instead of trying again.
                _chestMonsterConfig = new Config();
                IList<ChestMonsterInfo> lst = CSVTools.LoadAndAnalyse<ChestMonsterInfo>("CSV/ChestMonster");
                for (int i = 0; i < lst.Count; i++)
                {
                    _chestMonsterConfig.ChestMonsterInfoMap[lst[i].Id] = lst[i];
                }
            }
            return _chestMonsterConfig;
        }
    }
}
