using System;
using System.Collections.Generic;

/// <summary>
/// The player's collected items: those kept ("Collection&lt;type&gt;" in storage) and those picked
/// up in the current run, which join the kept ones when the run's results are submitted.
/// </summary>
public class CollectionManager
{
    public IDictionary<StudyItemType, CollectionItem> PersistantCollectionMap { get; private set; } = new Dictionary<StudyItemType, CollectionItem>();
    public IDictionary<StudyItemType, CollectionItem> RunningCollectionMap { get; private set; } = new Dictionary<StudyItemType, CollectionItem>();

    public CollectionManager()
    {
        foreach (StudyItemType _type in Enum.GetValues(typeof(StudyItemType)))
            PersistantCollectionMap[_type] = new CollectionItem(_type, LocalInfoLogic.m_pIns.GetInt("Collection" + _type, 0));
    }

    /// <summary>
    /// Adds _count to the kept items (a negative count spends them) and stores the new count.
    /// </summary>
    public void GetItem(StudyItemType _type, int _count)
    {
        CollectionItem item = PersistantCollectionMap[_type];
        item.ItemCount += _count;
        LocalInfoLogic.m_pIns.SetInt("Collection" + _type, item.ItemCount);
    }

    /// <summary>
    /// The run's items join the kept ones and the run's list empties.
    /// </summary>
    public void SumbitAndSave2Local()
    {
        foreach (KeyValuePair<StudyItemType, CollectionItem> _pair in RunningCollectionMap)
            GetItem(_pair.Key, _pair.Value.ItemCount);
        RunningCollectionMap.Clear();
    }
}
