using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// A server list: Init replaces the items with those of a JSON array.
/// </summary>
public class ItemManager<T> where T : Item, new()
{
    public IList<T> ItemLst = new List<T>();

    public virtual void Init(JsonData _json, Action<IList<T>> _callback = null)
    {
        ItemLst = new List<T>();
        for (int i = 0; i < _json.Count; i++)
        {
            T item = new T();
            item.Init(_json[i]);
            ItemLst.Add(item);
        }
        if (_callback != null)
            _callback(ItemLst);
    }
}
