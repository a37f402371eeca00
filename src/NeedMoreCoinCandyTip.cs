using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// "Not enough coins / candy" popup. Short of coins, it offers the tier's exchange (candy for
/// coins) when the candy is there; otherwise it offers the smallest candy pack that covers the
/// shortfall, and after a coin shortfall the purchase goes on to the exchange.
/// </summary>
public class NeedMoreCoinCandyTip : MonoBehaviour
{
    [SerializeField] private UILabel tipTxt;
    [SerializeField] private UILabel needGemsTxt;
    [SerializeField] private UILabel exchangeCoinTxt;
    [SerializeField] private GameObject exchangeObj;
    [SerializeField] private GameObject buyObj;
    [SerializeField] private UILabel buyCandyTxt;

    private PopPackageLogic popPackageLogic;
    private CURRENCY_TYPE curType = CURRENCY_TYPE.GOLD;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void ShowNeedMoreCoinCandy(CURRENCY_TYPE _type, int _curCost, int _needGems, int _coinNum)
    {
        curType = _type;
        int _haveGems = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
        int _shortGems;
        if (_type == CURRENCY_TYPE.GOLD)
        {
            tipTxt.SetText("金币不足" + _curCost + "，是否用棒棒糖兑换金币");
            needGemsTxt.SetText(_needGems);
            exchangeCoinTxt.SetText(_coinNum);
            _shortGems = _needGems - _haveGems;
        }
        else
        {
            tipTxt.SetText("棒棒糖不足" + _curCost + "，是否购买棒棒糖");
            _shortGems = _curCost - _haveGems;
        }

        bool _canExchange = _type == CURRENCY_TYPE.GOLD && _shortGems <= 0;
        exchangeObj.SetActive(_canExchange);
        buyObj.SetActive(!_canExchange);
        if (!_canExchange)
        {
            popPackageLogic.curBuyIndex = getCandyPack(_shortGems);
            buyCandyTxt.SetText(PayManager.m_pIns.ShopItemMap[popPackageLogic.curBuyIndex].Value);
        }
        Show(true);
    }

    /// <summary>
    /// The smallest candy pack of the shop giving at least _shortGems; the largest if none does.
    /// </summary>
    private PayType getCandyPack(int _shortGems)
    {
        PayType _best = PayType.Item9;
        int _bestValue = -1;
        PayType _largest = PayType.Item9;
        int _largestValue = -1;
        foreach (KeyValuePair<PayType, KeyValuePair<ChipType, int>> _item in PayManager.m_pIns.ShopItemMap)
        {
            if (_item.Value.Key != ChipType.Gem)
            {
                continue;
            }
            int _value = _item.Value.Value;
            if (_value > _largestValue)
            {
                _largest = _item.Key;
                _largestValue = _value;
            }
            if (_value >= _shortGems && (_bestValue < 0 || _value < _bestValue))
            {
                _best = _item.Key;
                _bestValue = _value;
            }
        }
        return _bestValue < 0 ? _largest : _best;
    }

    public void Invoke_GemExCoin()
    {
        popPackageLogic.Invoke_GemExCoin();
    }

    public void Invoke_GetMoreCoinCandyYES()
    {
        // Bought for a coin shortfall, the candy is exchanged right after the purchase.
        popPackageLogic.NeedExchangeCoin = curType == CURRENCY_TYPE.GOLD;
        popPackageLogic.Invoke_GetMoreCoinCandyYES();
    }

    public void Invoke_GetMoreCoinCandyNO()
    {
        popPackageLogic.Invoke_GetMoreCoinCandyNO();
    }
}
