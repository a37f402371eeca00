using System;
using System.Collections.Generic;
using LitJson;

public class RankItemManager : ItemManager<RankItem>
{
    #region super interface
    public override void Init(JsonData _json, Action<IList<RankItem>> _callback = null)
    {
        base.Init(_json, _callback);
    }

    /// <summary>
    /// for easy use panel
    /// </summary>
    /// <param name="_seasonID"></param>
    public void FillSeasonID(int _seasonID)
    {
        // Stamps every currently loaded item so panels can compare an entry's season with the
        // current one. Items loaded afterwards are not updated.
        SeasonID = _seasonID;

        for (int _i = 0;_i < ItemLst.Count;_i++)
        {
            ItemLst[_i].CurSeasonID = SeasonID;
        }
    }
    #endregion

    /// <summary>
    /// for external read
    /// </summary>
    public int SeasonID;
}
