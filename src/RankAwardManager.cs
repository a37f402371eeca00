using System.Collections.Generic;

/// <summary>
/// A season's award table.
/// </summary>
public class RankAwardManager : ItemManager<RankAwardItem>
{
    public int SeasonID;

    public void FillSeasonID(int _seasonID)
    {
        SeasonID = _seasonID;
    }

    public void Clone(RankAwardManager _manager)
    {
        SeasonID = _manager.SeasonID;
        ItemLst = new List<RankAwardItem>(_manager.ItemLst);
    }

    /// <summary>
    /// Null for a placing without award (or no placing).
    /// </summary>
    public RankAwardItem GetAwardByRank(int _rank)
    {
        for (int i = 0; i < ItemLst.Count; i++)
        {
            if (ItemLst[i].MinRank <= _rank && _rank <= ItemLst[i].MaxRank)
                return ItemLst[i];
        }
        return null;
    }
}
