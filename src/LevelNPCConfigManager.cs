using System.Collections.Generic;

/// <summary>
/// The NPC runners of the NPC levels (CSV/LevelNPCConfig), read on first use.
/// </summary>
public class LevelNPCConfigManager
{
    private IList<LevelNPCConfig> _npcLst;
    private IList<LevelNPCConfig> npcLst
    {
        get
        {
            if (null == _npcLst)
            {
                _npcLst = CSVTools.LoadAndAnalyse<LevelNPCConfig>("CSV/LevelNPCConfig");
            }
            return _npcLst;
        }
    }

    /// <summary>
    /// Null when the level has no NPC row.
    /// </summary>
    public LevelNPCConfig GetNPCInfoByLevel(int _levelId)
    {
        for (int i = 0; i < npcLst.Count; i++)
        {
            if (npcLst[i].LevelID == _levelId)
            {
                return npcLst[i];
            }
        }
        return null;
    }
}
