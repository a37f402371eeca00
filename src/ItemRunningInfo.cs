/*
 * Reads each given item type's level and count from LocalInfoLogic at construction, giving 0 when
 * nothing is stored, so LocalInfoLogic.m_pIns must already exist. The setters write the map and
 * storage together, which keeps the two equal. For type 3, the keys are "ItemLevel3" and
 * "ItemCount3".
 */
using System.Collections.Generic;

namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// The player's power-up items: each type's level and how many are in stock, kept in storage
    /// ("ItemLevel&lt;type&gt;", "ItemCount&lt;type&gt;").
    /// </summary>
    public class ItemRunningInfo
    {
        public IDictionary<int, int> ItemTypeLevelMap { get; private set; }
        public IDictionary<int, int> ItemCountMap { get; private set; }

        public ItemRunningInfo(IEnumerable<int> _itemTypes)
        {
            ItemTypeLevelMap = new Dictionary<int, int>();
            ItemCountMap = new Dictionary<int, int>();
            // Types not in _itemTypes stay absent from the maps until a setter adds them.
            foreach (int _type in _itemTypes)
            {
                ItemTypeLevelMap[_type] = LocalInfoLogic.m_pIns.GetInt("ItemLevel" + _type, 0);
                ItemCountMap[_type] = LocalInfoLogic.m_pIns.GetInt("ItemCount" + _type, 0);
            }
        }

        public void SetLevel(int _type, int _level)
        {
            ItemTypeLevelMap[_type] = _level;
            LocalInfoLogic.m_pIns.SetInt("ItemLevel" + _type, _level);
        }

        public void SetCount(int _type, int _count)
        {
            ItemCountMap[_type] = _count;
            LocalInfoLogic.m_pIns.SetInt("ItemCount" + _type, _count);
        }
    }
}
