/*
 * Fills a Unity UI detail view for one leaderboard entry. Init copies a RankItem into labels and
 * sprites: name, avatar and frame, current rank and score, last-season rank and score, role name,
 * level and outfit, the award for the rank, and buy-or-owned buttons. It then asks
 * CharacterManager and CameraController to show the role model. Awake publishes the instance in
 * the static m_pIns. The button handlers and RefreshBtnShow read the item stored by Init, so Init
 * must run before any of them.
 */
using System;
using GAME_ENUM;
using GameLogicNew;
using LitJson;
using UnityEngine;

public class RankDetailPanel : BaseWin
{
    [SerializeField]
    protected UILabel userNameTxt;

    /// <summary>
    /// 玩家头像
    /// </summary>
    [SerializeField]
    protected UISprite userIcon;

    /// <summary>
    /// 档次，规则内前三用图标
    /// </summary>
    [SerializeField]
    protected UISprite rankIcon;

    /// <summary>
    /// 档次，前三外用字体
    /// </summary>
    [SerializeField]
    protected UILabel rankTxt;

    /// <summary>
    /// 规则外的档次用附加字体
    /// </summary>
    [SerializeField]
    protected GameObject rankDesc;

    /// <summary>
    /// 最高纪录
    /// </summary>
    [SerializeField]
    protected UILabel highestScoreTxt;

    #region 最高的车仔信息
    [SerializeField]
    protected UILabel roleDescTxt;

    /// <summary>
    /// 车仔
    /// </summary>
    [SerializeField]
    protected UILabel roleNameTxt;

    /// <summary>
    /// 牌子，车仔等级
    /// </summary>
    [SerializeField]
    protected UILabel roleLevelTxt;

    [SerializeField]
    protected UILabel roleClothTxt;
    #endregion

    #region 上赛季的成绩信息
    /// <summary>
    /// 前赛季成绩中档次前三图片图标
    /// </summary>
    [SerializeField]
    protected UISprite lastRankIcon;

    /// <summary>
    /// 前赛季成绩中的档次四之外文字
    /// </summary>
    [SerializeField]
    protected UILabel lastRankTxt;

    /// <summary>
    /// 上赛季最高纪录
    /// </summary>
    [SerializeField]
    protected UILabel lastHighestScoreTxt;
    #endregion

    #region 奖励信息
    [SerializeField]
    protected UISprite awardIcon;

    [SerializeField]
    protected UISprite additionalAwardIcon;

    [SerializeField]
    protected UILabel awardNameTxt;

    [SerializeField]
    protected UILabel awardDescTxt;
    #endregion

    [SerializeField]
    protected Transform dollRootTrans;

    [SerializeField]
    protected GameObject buyRoleBtn;    //购买车仔

    [SerializeField]
    protected GameObject buySuitBtn;    //购买服装

    [SerializeField]
    protected GameObject haveRoleObj;

    [SerializeField]
    protected GameObject haveSuitObj;

    [SerializeField]
    protected GameObject haveTrueAward;

    [SerializeField]
    protected GameObject haveNoTrueAward;

    [SerializeField]
    protected UISprite userIconBG;	//用户icon的背景

    #region for external invoke

    /// <summary>
    /// Set by Init and read by IsXiaoMing, the button handlers and RefreshBtnShow.
    /// </summary>
    RankItem item;

    #region static
    /// <summary>
    /// Holds the most recently awakened instance, so other code can reach the panel without a
    /// reference.
    /// </summary>
    public static RankDetailPanel m_pIns = null;

    void Awake()
    {
        m_pIns = this;
    }
    #endregion
    #region interface
    /// <summary>
    /// init entry
    /// </summary>
    /// <param name="_item"></param>
    public void Init(RankItem _item)
    {
        item = _item;

        //上面控制显示的----------------------------------------
        userNameTxt.SetText(_item.UName);
        userIcon.SetSpriteDynamicMax(ATLAS_TYPE.NONE, _item.IconName, 65);
        // IsSelf compares the entry's UID with the logged-in account, so the player's own row gets
        // a different frame sprite.
        userIconBG.SetSpriteDynamicMax(ATLAS_TYPE.NONE, item.IsSelf ? @"UI_Check box" : @"UI_Ordinary frame", 65);

        //档次做优化---------------------------------------------------
        if (_item.CurRank < 4)
        {
            // Ranks below 4 use a sprite named after the rank, so rank 2 gives "Icon_Num2", and
            // the text label is cleared. Other ranks show the number as text plus rankDesc.
            rankIcon.gameObject.SetActive(true);
            rankIcon.SetSpriteDynamicMax(ATLAS_TYPE.NONE, @"Icon_Num" + _item.CurRank, 75);
            rankTxt.SetText(string.Empty);
            rankDesc.SetActive(false);
        }
        else
        {
            rankIcon.gameObject.SetActive(false);
            rankTxt.SetText(_item.CurRank);
            rankDesc.SetActive(true);
        }

        highestScoreTxt.SetText(_item.CurScore);

        //上赛季-------------------------------------------------------
        if (_item.LastSeasonRank < 0)
        {
            // A negative last-season rank means no previous-season data; FillValue sets -1 when
            // pre_score is missing. Both labels then show a placeholder.
            lastRankIcon.gameObject.SetActive(false);
            lastRankTxt.SetText(@"暂无");
            lastHighestScoreTxt.SetText(@"暂无");
        }
        else
        {
            if (_item.LastSeasonRank < 4)
            {
                lastRankIcon.gameObject.SetActive(true);
                // Uses the same icon-or-text rule as the current rank, but without a rankDesc
                // counterpart.
                lastRankIcon.SetSpriteDynamicMax(ATLAS_TYPE.NONE, @"Icon_Num" + _item.LastSeasonRank, 75);
                lastRankTxt.SetText(string.Empty);
            } 
            else
            {
                lastRankIcon.gameObject.SetActive(false);
                lastRankTxt.SetText(_item.LastSeasonRank);
            }

            lastHighestScoreTxt.SetText(_item.LastSeasonScore);
        }

        //角色信息
        roleNameTxt.SetText(RolePropertyManager.m_pIns.GetRoleName(_item.RoleType));
        roleLevelTxt.SetText(@"LV." + _item.RoleLevel);

        // Outfit "1" is labelled directly without a ClothInfo lookup.
        if (_item.DecorateInfo.Equals(@"1"))
        {
            roleClothTxt.SetText(@"普通装");
        }
        else
        {
            // Subtraction binds tighter than shift, so outfit index n becomes the flag 1 << (n -
            // 1): "3" gives 4. Invoke_GetSuitBtn and RefreshBtnShow use the same conversion.
            CLOTH_INDEX_TYPE _clothType = (CLOTH_INDEX_TYPE)(1 << int.Parse(_item.DecorateInfo) - 1);
            roleClothTxt.SetText(Singleton<ClothInfo>.Instance.GetClothInfo(_item.RoleType, _clothType).ClothName);
        }

        // Runs after item is assigned above, because it reads item rather than _item.
        RefreshBtnShow();

        //奖励
        RankAwardItem _rankAwardInfo = Singleton<ClientRankLogic>.Instance.CurRankAwardManager.GetAwardByRank(item.CurRank);

        // The award is looked up by rank in the current season's award table. If the entry belongs
        // to a different season than the current season info, the previous season's table is used
        // instead.
        if (_item.CurSeasonID != Singleton<ClientRankLogic>.Instance.CurRankSeasonInfo.SeasonID)
        {
            _rankAwardInfo = Singleton<ClientRankLogic>.Instance.LastRankAwardManager.GetAwardByRank(item.CurRank);
        }

        // With no award for this rank, the no-award object is shown and the award labels are
        // cleared. The award icon is left as it was.
        if (_rankAwardInfo != null)
        {
            awardDescTxt.SetText(@"x" + _rankAwardInfo.AwardCount);
            haveTrueAward.SetActive(true);
            haveNoTrueAward.SetActive(false);
            awardNameTxt.SetText(_rankAwardInfo.AwardType.GetDesc());
            MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, _rankAwardInfo.AwardType, ATTACHICON_TYPE.RANK_DETAIL);
        }
        else
        {
            awardDescTxt.SetText(string.Empty);
            haveNoTrueAward.SetActive(true);
            haveTrueAward.SetActive(false);
            awardNameTxt.SetText(string.Empty);
        }

        // The model is shown with the entry's role, whether its level is the role's maximum, and
        // its outfit. The camera is then repositioned for the character view.
        CharacterManager.m_pIns.ShowHeroDetailInfoModel(_item.RoleType, _item.IsMaxLevel, _item.DecorateInfo);
        CharacterManager.m_pIns.ChangeModel();
        CameraController.m_pIns.MainPanelRoleResetCamera();
        CameraController.m_pIns.CharacterPanelRoleSetCamera();
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// shell invoke return
    /// </summary>
    public void Invoke_Return()
    {
        // Returns to whichever panel UILogic shows as the previous one.
        UILogic.m_pIns.BringLastPanelIn();
    }

    public bool IsXiaoMing()
    {
        return item.RoleType == RoleLogicNew.HeroType.XiaoMing;
    }

    public void Invoke_GetRoleBtn()
    {
        UnLockCharacterWin.m_pInstance.OnEnter(item.RoleType);
    }

    public void Invoke_GetSuitBtn()
    {
        // The purchase popup opens only while that role's outfit is still locked; otherwise the
        // button does nothing.
        CLOTH_INDEX_TYPE _clothType = (CLOTH_INDEX_TYPE)(1 << int.Parse(item.DecorateInfo) - 1);
        
        if (!Singleton<SuitManager>.Instance.SuitIsUnlock(item.RoleType, _clothType))
        {
            SuitCharacterPanel.m_pInstance.ShowBuyNewSuitPop(item.RoleType, _clothType);
        }
    }

    public void RefreshBtnShow()
    {
        // HeroState NONE is treated as not owning the role, so the buy button shows instead of the
        // owned marker. LoadedHeroInfoMap must contain the role, or the lookup throws.
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[item.RoleType].RoleRunningInfoObj.HeroState == HERO_STATE.NONE)
        {
            buyRoleBtn.SetActive(true);
            haveRoleObj.SetActive(false);
        }
        else
        {
            buyRoleBtn.SetActive(false);
            haveRoleObj.SetActive(true);
        }

        // The outfit flag is rebuilt from DecorateInfo to decide between the buy button and the
        // owned marker.
        CLOTH_INDEX_TYPE _clothType = (CLOTH_INDEX_TYPE)(1 << int.Parse(item.DecorateInfo) - 1);
        
        if (Singleton<SuitManager>.Instance.SuitIsUnlock(item.RoleType, _clothType))
        {
            buySuitBtn.SetActive(false);
            haveSuitObj.SetActive(true);
        }
        else
        {
            buySuitBtn.SetActive(true);
            haveSuitObj.SetActive(false);
        }
    }
    #endregion
    #endregion
}
