/*
 * Shows one treasure box offer and sells it. Show remembers the box and fills the labels from its
 * awards and from priceMap. The purchase handler reads priceMap again to charge the price and
 * hands each award to GameRunningData, so Show must run before any purchase. When currency is
 * short, nothing is charged: PopPackageLogic's ToBuyPayBox flag is set, its need-more prompt opens
 * with the price's currency and full value, and this popup stays open.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level map's treasure box (聚宝盒) popup: the box, the level progress and its coins and candy,
/// bought with candy. Short of candy, it offers a candy pack first; closing that purchase's success
/// tip buys the box (PopPackageLogic.AutioBuyPayBox).
/// </summary>
public class CheckPayBoxTip : MonoBehaviour
{
    [SerializeField] private UILabel boxNameTxt;
    [SerializeField] private UILabel levelProgressTxt;
    [SerializeField] private UILabel coinTxt;
    [SerializeField] private UILabel gemTxt;
    [SerializeField] private UILabel priceTxt;

    // 聚宝盒价格
    private readonly IDictionary<BOX_TYPE, CurrencyTypeValuePair> priceMap = new Dictionary<BOX_TYPE, CurrencyTypeValuePair>()
    {
        { BOX_TYPE.SMALL_BOX, new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 30) },
        { BOX_TYPE.BIG_BOX, new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 60) },
    };

    /// <summary>
    /// Null until Show runs.
    /// </summary>
    private PayBox curBox;

    public void Show(BOX_TYPE _type, int _levelProgress, PayBox _box)
    {
        curBox = _box;
        boxNameTxt.SetText(_type == BOX_TYPE.BIG_BOX ? "大聚宝盒" : "小聚宝盒");
        levelProgressTxt.SetText(_levelProgress);
        coinTxt.SetText("x" + _box.AwardMap.GetValueByKey(ChipType.Coin, 0));
        gemTxt.SetText("x" + _box.AwardMap.GetValueByKey(ChipType.Gem, 0));
        // The price is looked up by the box's own BoxType rather than by _type, so a box type
        // absent from priceMap throws KeyNotFoundException.
        priceTxt.SetText("x" + priceMap[_box.BoxType].CurrencyValue);
        gameObject.SetActive(true);
    }

    public void Invoke_PurchasePayBox()
    {
        CurrencyTypeValuePair _price = priceMap[curBox.BoxType];
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnoughNoPop(_price))
        {
            PopPackageLogic.m_pIns.ToBuyPayBox = true;
            PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(_price.CurrencyType, _price.CurrencyValue);
            return;
        }
        GameRunningData.m_pIns.CurrencyInfoMap[_price.CurrencyType].UseCurrency(_price.CurrencyValue);
        foreach (KeyValuePair<ChipType, int> _award in curBox.AwardMap)
        {
            GameRunningData.m_pIns.AcceptReward(_award);
        }
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    public void Invoke_CloseCheckPayBox()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
