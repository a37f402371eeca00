using System.Collections.Generic;

/// <summary>
/// One rival of the local rank ladder (CSV/RankInfo): name, hero, score, and the award paid when
/// the player passes it. RankConfigLst holds them from rank 1 down.
/// </summary>
public class RankInfo
{
    public string Name;
    public int Role;
    public int Score;
    public RankAward Award;

    private static IList<RankInfo> _rankConfigLst;
    public static IList<RankInfo> RankConfigLst
    {
        get
        {
            if (null == _rankConfigLst)
            {
                IList<RankRow> _rows = CSVTools.LoadAndAnalyse<RankRow>("CSV/RankInfo");
                _rankConfigLst = new List<RankInfo>();
                for (int i = 0; i < _rows.Count; i++)
                {
                    _rankConfigLst.Add(new RankInfo
                    {
                        Name = _rows[i].Name,
                        Role = GameLogicNew.RoleLogicNew.HeroType.GetTypeByName(_rows[i].Role),
                        Score = _rows[i].Score,
                        Award = new RankAward(_rows[i].Coin, _rows[i].Gem, _rows[i].ChipType, _rows[i].ChipCount)
                    });
                }
            }
            return _rankConfigLst;
        }
    }

    /// <summary>
    /// A row of CSV/RankInfo; Role is the hero's HeroType name.
    /// </summary>
    private class RankRow
    {
        public string Name;
        public string Role;
        public int Score;
        public int Coin;
        public int Gem;
        public ChipType ChipType;
        public int ChipCount;
    }
}
