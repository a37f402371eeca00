using System.Collections.Generic;
using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// The lantern shop: lanterns held, a page of gifts (GiftInLanternShop) and a page of outfits
/// (SuitItemInLanternShop) to exchange for lanterns, what an exchange gave, and the tip shown when
/// lanterns are short.
/// </summary>
public class LanternShopPanelLogic : BaseWin
{
    public UILabel LanternNumTxt;
    public GameObject GiftsPageRoot;
    public GameObject ClothesPageRoot;
    /// <summary>
    /// What an exchange gave: "name*count" entries.
    /// </summary>
    public GameObject AwardRoot;
    public UILabel AwardTxt;
    /// <summary>
    /// Too few lanterns.
    /// </summary>
    public GameObject ExPanelRoot;
    public UILabel ExPanelTxt;

    void OnEnable()
    {
        AwardRoot.SetActive(false);
        ExPanelRoot.SetActive(false);
        RefreshLanternNum();
        Invoke_SpringFestivalGift();
        ClothesExchangeStateInit();
    }

    public void RefreshLanternNum()
    {
        LanternNumTxt.SetText(GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount);
    }

    /// <summary>
    /// Every gift shows its entry again; a one-time gift already exchanged ("Gifts" + Index) leaves
    /// the page. Rows are laid in the table's order of gifts.
    /// </summary>
    public void GiftsExchangeStateInit()
    {
        GiftInLanternShop[] _gifts = GetComponentsInChildren<GiftInLanternShop>(true);
        IList<LanternShop> _items = entries(false);
        for (int i = 0; i < _gifts.Length; i++)
        {
            _gifts[i].InitGiftShow(this, i);
            _gifts[i].gameObject.SetActive(!_items[i].BuyOnce || LocalInfoLogic.m_pIns.GetInt("Gifts" + _items[i].Index) != 1);
        }
    }

    /// <summary>
    /// Every outfit shows its entry again; an outfit already owned leaves the page. Rows are laid in
    /// the table's order of outfits.
    /// </summary>
    public void ClothesExchangeStateInit()
    {
        SuitItemInLanternShop[] _suits = GetComponentsInChildren<SuitItemInLanternShop>(true);
        IList<LanternShop> _items = entries(true);
        for (int i = 0; i < _suits.Length; i++)
        {
            _suits[i].InitSuitShow(this, Singleton<LanternLogic>.Instance, i);
            _suits[i].gameObject.SetActive(!Singleton<SuitManager>.Instance.SuitIsUnlock(_items[i].GiftContent1));
        }
    }

    static IList<LanternShop> entries(bool _isCloth)
    {
        List<LanternShop> _lst = new List<LanternShop>();
        foreach (LanternShop _item in Singleton<LanternShopInfo>.Instance.GetLanternShopLst())
        {
            if (_item.IsCloth == _isCloth) _lst.Add(_item);
        }
        return _lst;
    }

    /// <summary>
    /// The spring festival gifts page.
    /// </summary>
    public void Invoke_SpringFestivalGift()
    {
        GiftsPageRoot.SetActive(true);
        ClothesPageRoot.SetActive(false);
        GiftsExchangeStateInit();
    }

    /// <summary>
    /// The outfits page.
    /// </summary>
    public void Invoke_Clothes()
    {
        GiftsPageRoot.SetActive(false);
        ClothesPageRoot.SetActive(true);
        ClothesExchangeStateInit();
    }

    /// <summary>
    /// Shows what the exchange gave.
    /// </summary>
    public void Bind(IDictionary<ChipType, int> _giftMap)
    {
        string _text = string.Empty;
        foreach (KeyValuePair<ChipType, int> _pair in _giftMap)
        {
            _text += (_text.Length > 0 ? "," : string.Empty) + _pair.Key.GetDesc() + "*" + _pair.Value;
        }
        AwardTxt.SetText(_text);
        AwardRoot.SetActive(true);
    }

    public void ShowExPanel(string _content)
    {
        ExPanelTxt.SetText(_content);
        ExPanelRoot.SetActive(true);
    }

    /// <summary>
    /// An outfit's big icon comes from the first or second big-icon atlas by its hero (the later
    /// heroes, 6 on, are in the second).
    /// </summary>
    public void SetAtlas(ref UISprite _sprite, ChipType _suit)
    {
        int _role = HeroType.GetTypeByName(Singleton<ClothInfo>.Instance.GetClothInfo(_suit).RoleTypeName);
        _sprite.SetAtlas(_role >= HeroType.MeiXian ? ATLAS_TYPE.SUIT_BIG_ICON2 : ATLAS_TYPE.SUIT_BIG_ICON1);
    }

    public void Invoke_CloseAward()
    {
        AwardRoot.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_CloseExPanel()
    {
        ExPanelRoot.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BringLastPanelIn()
    {
        UILogic.m_pIns.BringLastPanelIn();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
