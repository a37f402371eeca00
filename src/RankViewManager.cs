using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scrolling rank list of the rank panel: a row (Panel/RankViewItem) per entry in the grid.
/// </summary>
public class RankViewManager : LanterShopRuleView
{
    public static RankViewManager m_pIns = null;

    private const string ROW_PATH = "Panel/RankViewItem";

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// The list shows these entries, in their order, from the top.
    /// </summary>
    public void ShowMailInfo(IList<RankItem> _items)
    {
        Transform _grid = uiGridObj.transform;
        // Rows are taken off the grid before they go, so the new layout counts only new rows.
        for (int i = _grid.childCount - 1; i >= 0; i--)
        {
            GameObject _old = _grid.GetChild(i).gameObject;
            _old.transform.parent = null;
            Destroy(_old);
        }
        RankViewItem _prefab = Resources.Load<RankViewItem>(ROW_PATH);
        for (int i = 0; i < _items.Count; i++)
        {
            RankViewItem _row = Instantiate(_prefab);
            _row.transform.parent = _grid;
            _row.transform.localScale = Vector3.one;
            _row.Init(_items[i]);
        }
        RefreshShow();
    }
}
