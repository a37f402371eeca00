using UnityEngine;

/// <summary>
/// The hero panel's upgrade page (角色升级, 角色信息 at the max level): the previewed hero's name,
/// level and the price of its next level, with the coins and gems held.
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
    public UILabel RoleNameTxt;
    public UILabel LevelTxt;
    public UILabel PriceTxt;
    public GameObject UpgradeBtn;

    private int roleType;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Shows the hero previewed in the character panel.
    /// </summary>
    public void InitShow()
    {
        roleType = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        GameRunningData _data = GameRunningData.m_pIns;
        RoleNameTxt.SetText(RolePropertyManager.m_pIns.GetRoleName(roleType));
        LevelTxt.SetText("Lv." + _data.LoadedHeroInfoMap[roleType].RoleRunningInfoObj.GetPropertyLevel(RolePropertyType.HP) + "/" + RolePropertyManager.m_pIns.GetMaxRoleLevel(roleType));
        bool _max = _data.RoleLevelMax(roleType);
        PriceTxt.SetText(_max ? "满级" : "X" + _data.ComputeUpgradeNeed(roleType).CurrencyValue);
        UpgradeBtn.SetActive(!_max);
        TotalCoinsTxt.SetText(_data.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        TotalGemsTxt.SetText(_data.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
    }

    /// <summary>
    /// Buys the hero's next level (refused at the max level or short of gold).
    /// </summary>
    public void Invoke_UpgradeRole()
    {
        bool _done = GameRunningData.m_pIns.UpgradeHero(roleType);
        SoundController.m_pIns.PlaySoundByName(_done ? "LevelUp" : "Button");
        InitShow();
        CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
    }

    public void Invoke_BringLastPanelIn()
    {
        UILogic.m_pIns.BringLastPanelIn();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
