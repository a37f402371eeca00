using System.Collections.Generic;

namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// The power-up items' levels from CSV/ItemConfig: for each item type, its levels in order (the
    /// list index is the level).
    /// </summary>
    public class ItemConfigInfo
    {
        public IDictionary<int, IList<ItemInfo>> ItemConfigMap { get; private set; }

        public ItemConfigInfo(IList<ItemInfoAdvance> _rowLst)
        {
            ItemConfigMap = new Dictionary<int, IList<ItemInfo>>();
            for (int i = 0; i < _rowLst.Count; i++)
            {
                if (!ItemConfigMap.ContainsKey(_rowLst[i].ItemType))
                    ItemConfigMap[_rowLst[i].ItemType] = new List<ItemInfo>();
                ItemConfigMap[_rowLst[i].ItemType].Add(_rowLst[i]);
            }
        }
    }
}
