using System.Collections.Generic;

/// <summary>
/// A row of CSV/LevelRoadConfig: the road pieces of one level in one series, in the order they
/// are laid (RoadIds, RoadID numbers separated by ';'), and the chest monsters the level keeps
/// out (ChestMonsterStrs, ids separated by ';').
/// </summary>
public class LevelRoadConfig
{
    public int LevelID;
    public int Series;
    public string RoadIds = string.Empty;
    public string ChestMonsterStrs = string.Empty;

    private List<int> _roadIdLst;
    public List<int> RoadIdLst
    {
        get
        {
            if (null == _roadIdLst)
            {
                _roadIdLst = new List<int>();
                string[] _ids = RoadIds.Split(';');
                for (int i = 0; i < _ids.Length; i++)
                {
                    if (_ids[i].Trim().Length > 0)
                    {
                        _roadIdLst.Add(int.Parse(_ids[i].Trim()));
                    }
                }
            }
            return _roadIdLst;
        }
    }
}
