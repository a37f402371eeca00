using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// Scene script: the window of one role to unlock or buy for real money. After a paid purchase
/// PayManager opens it again on the bought role, which the character panel then shows first.
/// </summary>
public class UnLockCharacterWin : MonoBehaviour
{
    public static UnLockCharacterWin m_pInstance = null;

    [SerializeField]
    private GameObject winRoot;
    [SerializeField]
    private UILabel roleNameTxt;
    [SerializeField]
    private UISprite roleIcon;
    /// <summary>
    /// Shown once the role was bought.
    /// </summary>
    [SerializeField]
    private GameObject unlockedObj;

    /// <summary>
    /// A real-money purchase of curBuyRoleIndex is under way.
    /// </summary>
    public bool buyRoleIAP;
    /// <summary>
    /// The role the window is about (or that is being bought).
    /// </summary>
    public int curBuyRoleIndex;
    /// <summary>
    /// A role was bought here: the character panel opens on gameBuyRoleIndex.
    /// </summary>
    public bool gameBuyRole;
    public int gameBuyRoleIndex;

    void Awake()
    {
        m_pInstance = this;
        winRoot.SetActive(false);
    }

    /// <summary>
    /// Opens the window on the role. Reached while a paid purchase is under way, it is the
    /// purchase's success: the role is the one bought.
    /// </summary>
    public void OnEnter(int _role)
    {
        curBuyRoleIndex = _role;
        if (buyRoleIAP)
        {
            gameBuyRole = true;
            gameBuyRoleIndex = _role;
        }
        roleNameTxt.SetText(RolePropertyManager.m_pIns.GetRoleName(_role));
        roleIcon.spriteName = IconTool.GetRoleIconName(_role, string.Empty);
        unlockedObj.SetActive(buyRoleIAP);
        winRoot.SetActive(true);
    }

    /// <summary>
    /// Closes the window; a bought role is no longer waiting to be shown.
    /// </summary>
    public void OnExit()
    {
        winRoot.SetActive(false);
        gameBuyRole = false;
    }

    /// <summary>
    /// Buys the window's role: the iron-face man through his own package, the others through the
    /// role offer of the outfit panel.
    /// </summary>
    public void Invoke_IAPBuy()
    {
        buyRoleIAP = true;
        if (curBuyRoleIndex == HeroType.IronFaceMan)
        {
            PayManager.m_pIns.Invoke_BuyIronMan();
        }
        else
        {
            SuitCharacterPanel.m_pInstance.ShowUnlockNewRolePop(curBuyRoleIndex);
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_Close()
    {
        OnExit();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
