using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The activity center's list: a banner per activity ("Activity_" + its id) in the grid.
/// </summary>
public class ActivityViewManager : LanterShopRuleView
{
    public static ActivityViewManager m_pIns = null;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// The list shows these activities, in their order.
    /// </summary>
    public void ShowMailInfo(IList<Item> _items)
    {
        Transform _grid = uiGridObj.transform;
        // Rows are taken off the grid before they go, so the new layout counts only new rows.
        for (int i = _grid.childCount - 1; i >= 0; i--)
        {
            GameObject _old = _grid.GetChild(i).gameObject;
            _old.transform.parent = null;
            Destroy(_old);
        }
        for (int i = 0; i < _items.Count; i++)
        {
            GameObject _row = new GameObject("Activity" + _items[i].ID);
            _row.transform.parent = _grid;
            _row.transform.localScale = Vector3.one;
            _row.AddComponent<UISprite>().spriteName = "Activity_" + _items[i].ID;
        }
    }
}
