using UnityEngine;

/// <summary>
/// The panel upgrading the items (one UpgradeItemInShop each), with the coins and gems held.
/// </summary>
public class UpgradePanelLogic : BaseWin
{
    private static UpgradePanelLogic _pIns = null;
    public static UpgradePanelLogic m_pIns
    {
        get
        {
            // Registering the panel makes it and runs Awake, which sets _pIns.
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.UPGRADE_PANEL);
            }
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }

    public UILabel TotalCoinsTxt;
    public UILabel TotalGemsTxt;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Every item shows its level and upgrade price again, and the currency held.
    /// </summary>
    public void InitShow()
    {
        UpgradeItemInShop[] _items = GetComponentsInChildren<UpgradeItemInShop>(true);
        for (int i = 0; i < _items.Length; i++)
        {
            _items[i].Init();
        }
        TotalCoinsTxt.SetText(GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        TotalGemsTxt.SetText(GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
    }

    public void Invoke_BringLastPanelIn()
    {
        UILogic.m_pIns.BringLastPanelIn();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
