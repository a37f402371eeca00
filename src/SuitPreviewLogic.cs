using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene script for trying suits on in the character panel: dresses the menu model, and shows the
/// tried suit's name, description and price (with the price's currency on every registered
/// currency icon) and the buy button while the suit is locked.
/// </summary>
public class SuitPreviewLogic : MonoBehaviour
{
    public static SuitPreviewLogic m_pIns = null;

    public UILabel SuitNameTxt;
    public UILabel SuitDescTxt;
    public UILabel SuitPriceTxt;
    public UISprite SuitPriceIcon;
    public GameObject BuySuitBtn;

    private List<UISprite> currencyIconLst = new List<UISprite>();
    /// <summary>
    /// Icons that show the currency of the tried suit's price.
    /// </summary>
    public List<UISprite> CurrencyIconLst
    {
        get { return currencyIconLst; }
    }

    void Awake()
    {
        m_pIns = this;
        currencyIconLst.Add(SuitPriceIcon);
    }

    /// <summary>
    /// Puts the suit on the hero: a locked suit is only tried on (SuitManager keeps it as the
    /// preview until it is unlocked).
    /// </summary>
    public void DressThisSuit(int _role, CLOTH_INDEX_TYPE _suit)
    {
        Singleton<SuitManager>.Instance.DressOneSuit(_role, _suit);
        HeroSuitManager _heroSuit = CharacterManager.m_pIns[_role - 1].GetComponent<HeroSuitManager>();
        if (_heroSuit != null)
        {
            _heroSuit.ChangeSuit(_suit, false, false);
        }
        UpdateSuitAboutShow(_role, _suit);
    }

    /// <summary>
    /// Tries the suit on the hero previewed in the character panel.
    /// </summary>
    public void AutomaticPreview(CLOTH_INDEX_TYPE _suit)
    {
        DressThisSuit(CharacterPanelLogic.m_pIns.PreSeeRoleType, _suit);
        UpdateSuitButton();
        CharacterManager.m_pIns.UpdatePreviewSee();
    }

    /// <summary>
    /// Shows the tried suit and brings the suit buttons up to date (hero, tried and owned suits).
    /// </summary>
    public void UpdateSuitAboutShow(int _role, CLOTH_INDEX_TYPE _suit)
    {
        UpdateSuitButton();
        // The first suit is every hero's own clothes: always owned, with no table row.
        if (_suit == CLOTH_INDEX_TYPE.FIRST)
        {
            SuitNameTxt.SetText("普通装");
            SuitDescTxt.SetText(string.Empty);
            SuitPriceTxt.SetText(string.Empty);
            BuySuitBtn.SetActive(false);
            return;
        }
        Cloth _cloth = Singleton<ClothInfo>.Instance.GetClothInfo(_role, _suit);
        SuitNameTxt.SetText(_cloth.ClothName);
        SuitDescTxt.SetText(_cloth.ClothDesc);
        SuitPriceTxt.SetText(_cloth.PriceValue);
        string _iconName = _cloth.PriceType == CURRENCY_TYPE.GEM ? "Icon_Candy" : "Icon_Gold";
        for (int i = 0; i < currencyIconLst.Count; i++)
        {
            currencyIconLst[i].spriteName = _iconName;
        }
        BuySuitBtn.SetActive(!Singleton<SuitManager>.Instance.SuitIsUnlock(_role, _suit));
    }

    /// <summary>
    /// Refreshes the suit buttons of the character panel; a button hidden itself (the fifth suit of
    /// the one hero that has it) is left alone.
    /// </summary>
    public void UpdateSuitButton()
    {
        SuitButtonItem[] _buttons = CharacterPanelLogic.m_pIns.GetComponentsInChildren<SuitButtonItem>(true);
        for (int i = 0; i < _buttons.Length; i++)
        {
            if (_buttons[i].gameObject.activeSelf)
                _buttons[i].Init();
        }
    }
}
