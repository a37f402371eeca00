/*
 * Shows one leaderboard entry in detail: name and icon, current and previous rank with podium
 * icons for ranks 1–3, and hero name, level and outfit. It also shows the award for the rank,
 * taken from the current or previous season's table, a 3D hero preview, and the entry's podium
 * counts. Init fills everything from a FunnyRankItem and keeps the item, and the buy buttons and
 * RefreshBtnShow read its RoleType and DecorateInfo. Awake publishes the instance through m_pIns.
 */
using UnityEngine;
using GameLogicNew;

public class FunnyRankDetailPanel : RankDetailPanel
{
	/// <summary>
	/// Set by Init; the button handlers and RefreshBtnShow need Init to have run first.
	/// </summary>
	FunnyRankItem item;
	[SerializeField]
	protected UILabel count1stTxt;
	[SerializeField]
	protected UILabel count2ndTxt;
	[SerializeField]
	protected UILabel count3rdTxt;
    
    [SerializeField]
    protected UISprite rankAwardIcon;
    [SerializeField]
    protected UILabel rankAwardTxt;
    [SerializeField]
    protected UISprite lastRankIconTitle;
    [SerializeField]
    protected UILabel rankDescTxt;
    [SerializeField]
    protected UILabel rankAwardCountTxt;
    [SerializeField]
    protected UILabel lastRankLeftTxt;
    [SerializeField]
    protected UILabel lastRankRightTxt;
	public static FunnyRankDetailPanel m_pIns = null;

	void Awake()
	{
		m_pIns = this;
	}

    public void Init(FunnyRankItem _item)
    {
        item = _item;
        userNameTxt.SetText(_item.UName);
		userIcon.SetSpriteDynamicMax(ATLAS_TYPE.NONE, _item.IconName, 65);
		userIconBG.SetSpriteDynamicMax(ATLAS_TYPE.NONE, item.IsSelf ? "UI_Check box" : "UI_Ordinary frame", 65);

        if (_item.CurRank < 4)
        {
            //前三名
            rankAwardIcon.gameObject.SetActive(true);
            rankAwardIcon.SetSpriteDynamicMax(ATLAS_TYPE.NONE, FunnyRankViewItem.GetIconName(_item.CurRank), 107);
            rankAwardTxt.SetText(FunnyRankViewItem.GetRankName(_item.CurRank) + "x1");
        }
        else
        {
            rankAwardIcon.gameObject.SetActive(false);
        }
        rankTxt.SetText(_item.CurRank.ToString());
        // A negative LastSeasonRank means no previous placement, so a placeholder text is shown
        // and the place labels are cleared.
        if (_item.LastSeasonRank < 0)
        {
            lastRankLeftTxt.SetText("暂无");
            lastRankRightTxt.SetText(string.Empty);
            lastRankTxt.SetText(string.Empty);
            lastRankIconTitle.gameObject.SetActive(false);
        }
        else
        {
            if (_item.LastSeasonRank < 4)
            {
                lastRankIconTitle.gameObject.SetActive(true);
                lastRankIconTitle.SetSpriteDynamicMax(ATLAS_TYPE.NONE, FunnyRankViewItem.GetIconName(_item.LastSeasonRank), 58);
            }
            else
            {
                lastRankIconTitle.gameObject.SetActive(false);
            }
            lastRankTxt.SetText(_item.LastSeasonRank.ToString());
            lastRankLeftTxt.SetText("第");
            lastRankRightTxt.SetText("名");
        }
        roleNameTxt.SetText(RolePropertyManager.m_pIns.GetRoleName(_item.RoleType));
        roleLevelTxt.SetText("LV." + _item.RoleLevel);
        // DecorateInfo is a 1-based suit index turned into a single flag bit: "1" gives 1<<0 = 1,
        // and "3" gives 1<<2 = 4. Index "1" gets a fixed plain-outfit label instead of a lookup.
        CLOTH_INDEX_TYPE clothIndex = (CLOTH_INDEX_TYPE)(1 << (int.Parse(_item.DecorateInfo) - 1));
        if (_item.DecorateInfo.Equals("1"))
        {
            roleClothTxt.SetText("普通装");
        }
        else
        {
            Cloth _tmpCloth = Singleton<ClothInfo>.Instance.GetClothInfo(_item.RoleType,clothIndex);
            roleClothTxt.SetText(_tmpCloth.ClothName);
        }
        
        RefreshBtnShow();
        // Entries stamped with a season other than the current one, such as those from the
        // previous season's list, take their award from the previous season's table.
        RankAwardItem _awardItem = Singleton<FunnyRankLogic>.Instance.CurRankAwardManager.GetAwardByRank(item.CurRank);
        if (_item.CurSeasonID != Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.SeasonID)
        {
            _awardItem = Singleton<FunnyRankLogic>.Instance.LastRankAwardManager.GetAwardByRank(item.CurRank);
        }
        if (_awardItem != null)
        {
            haveTrueAward.SetActive(true);
            haveNoTrueAward.SetActive(false);
            MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, _awardItem.AwardType, ATTACHICON_TYPE.RANK_DETAIL);
            // Lantern awards also show the additional icon.
            if (_awardItem.AwardType == ChipType.Lantern)
            {
                additionalAwardIcon.gameObject.SetActive(true);
            }
            else
            {
                additionalAwardIcon.gameObject.SetActive(false);
            }
            // Ranks below 4 show the count inline with the award name. Other ranks show it on its
            // own label in a separate layout.
            if (_item.CurRank < 4)
            {
                rankDescTxt.fontSize = 19;
                rankDescTxt.transform.localPosition = new Vector3(0.8f, 83f, 0f);
                awardIcon.transform.localPosition = new Vector3(-86f, 14f, 0f);
                awardNameTxt.fontSize = 19;
                awardNameTxt.SetText(EnumTool.GetDesc(_awardItem.AwardType) + "x" + _awardItem.AwardCount);
                awardNameTxt.transform.localPosition = new Vector3(-5f, -68f, 0f);
                rankAwardCountTxt.SetText(string.Empty);
            }
            else
            {
                rankDescTxt.fontSize = 22;
                rankDescTxt.transform.localPosition = new Vector3(0.8f, 76f, 0f);
                awardIcon.transform.localPosition = new Vector3(-86f, 0f, 0f);
                awardNameTxt.fontSize = 22;
                awardNameTxt.SetText(EnumTool.GetDesc(_awardItem.AwardType));
                awardNameTxt.transform.localPosition = new Vector3(180f, 16f, 0f);
                rankAwardCountTxt.transform.localPosition = new Vector3(180f, -16f, 0f);
                rankAwardCountTxt.SetText("x" + _awardItem.AwardCount);
            }
        }
        else
        {
            haveNoTrueAward.SetActive(true);
            haveTrueAward.SetActive(false);
            awardNameTxt.SetText(string.Empty);
            rankAwardCountTxt.SetText(string.Empty);
        }
        
        // The preview uses the entry's hero and outfit, and the camera is then reset for the
        // character view.
        CharacterManager.m_pIns.ShowHeroDetailInfoModel(_item.RoleType, _item.IsMaxLevel, _item.DecorateInfo);
        CharacterManager.m_pIns.ChangeModel();
        CameraController.m_pIns.MainPanelRoleResetCamera();
        CameraController.m_pIns.CharacterPanelRoleSetCamera();
        count1stTxt.SetText("x" + item.Count1st);
        count2ndTxt.SetText("x" + item.Count2nd);
        count3rdTxt.SetText("x" + item.Count3rd);
    }
    #region 按钮响应

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

    public bool IsXiaoMing()
    {
        return item.RoleType == GameLogicNew.RoleLogicNew.HeroType.XiaoMing;
    }

    public void Invoke_GetRoleBtn()
    {
        UnLockCharacterWin.m_pInstance.OnEnter(item.RoleType);
    }
    
    public void Invoke_GetSuitBtn()
    {
        // Same index-to-flag conversion as Init. The buy popup opens only when that suit is still
        // locked.
        CLOTH_INDEX_TYPE _curClothIndex = (CLOTH_INDEX_TYPE)(1 << (int.Parse(item.DecorateInfo) - 1));
        if (!Singleton<SuitManager>.Instance.SuitIsUnlock(item.RoleType, _curClothIndex))
        {
            SuitCharacterPanel.m_pInstance.ShowBuyNewSuitPop(item.RoleType, _curClothIndex);
        }
    }
    #endregion
    public void RefreshBtnShow()
    {
        // HeroState NONE is treated as not owned, so the buy button shows. The dictionary indexer
        // throws if RoleType has no loaded entry.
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
        // The suit buttons follow the same conversion, showing buy for a locked suit and owned
        // otherwise.
        CLOTH_INDEX_TYPE _curClothIndex = (CLOTH_INDEX_TYPE)(1 << (int.Parse(item.DecorateInfo) - 1));
        if (!Singleton<SuitManager>.Instance.SuitIsUnlock(item.RoleType, _curClothIndex))
        {
            buySuitBtn.SetActive(true);
            haveSuitObj.SetActive(false);
        }
        else
        {
            buySuitBtn.SetActive(false);
            haveSuitObj.SetActive(true);
        }
    }
}
