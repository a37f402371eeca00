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
        RefreshLanternNum();
        GiftsExchangeStateInit();
        ClothesExchangeStateInit();
    }

    public void RefreshLanternNum()
    {
        LanternNumTxt.SetText((int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount);
    }

    /// <summary>
    /// Every gift shows its entry again.
    /// </summary>
    public void GiftsExchangeStateInit()
    {
        GiftInLanternShop[] _gifts = GetComponentsInChildren<GiftInLanternShop>(true);
        for (int i = 0; i < _gifts.Length; i++)
        {
            _gifts[i].InitGiftShow(this, i);
        }
    }

    /// <summary>
    /// Every outfit shows its entry again.
    /// </summary>
    public void ClothesExchangeStateInit()
    {
        SuitItemInLanternShop[] _suits = GetComponentsInChildren<SuitItemInLanternShop>(true);
        for (int i = 0; i < _suits.Length; i++)
        {
            _suits[i].InitSuitShow(this, Singleton<LanternLogic>.Instance, i);
        }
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
