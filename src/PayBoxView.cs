using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The currency packs of the shop for one currency (coins or gems): the amount each of the four
/// packs gives, in PayManager's order.
/// </summary>
public class PayBoxView : MonoBehaviour
{
    /// <summary>
    /// The currency of this box: Coin or Gem.
    /// </summary>
    [SerializeField]
    private ChipType currencyType = ChipType.Coin;

    public UILabel Pack1Txt;
    public UILabel Pack2Txt;
    public UILabel Pack3Txt;
    public UILabel Pack4Txt;

    public void Init()
    {
        List<int> _amounts = new List<int>();
        foreach (KeyValuePair<PayType, KeyValuePair<ChipType, int>> _pair in PayManager.m_pIns.ShopItemMap)
        {
            if (_pair.Value.Key == currencyType)
            {
                _amounts.Add(_pair.Value.Value);
            }
        }
        UILabel[] _labels = { Pack1Txt, Pack2Txt, Pack3Txt, Pack4Txt };
        for (int i = 0; i < _labels.Length && i < _amounts.Count; i++)
        {
            _labels[i].SetText("x" + _amounts[i]);
        }
    }
}
