/*
 * Rank screen reached after a run or from the character screen. EnterRankPanel sets the score
 * header, shows the best role's model and, when the stored rank differs from the best rank,
 * animates the rise. The rise work reparents items into animation roots, swaps list entries so the
 * player's item moves up, claims the rise award, and copies BestRank into LastRank. Two callbacks
 * are scheduled for one second later (boost animation and icon renumbering) and one for three
 * seconds later (award payout). ResetModelAbout restores the model scale and the character panel's
 * preview role; both exit handlers call it before leaving.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankPanelLogic : BaseWin
{

    public RankItemInfo RankItem;
    public GameObject ItemRoot;

    private List<RankItemInfo> _itemList;


    private static RankPanelLogic _pIns = null;
    public static RankPanelLogic m_pIns
    {
        get
        {
            // With no instance yet, asks UILogic to register the rank panel. The getter then
            // returns whatever _pIns holds, which Awake sets.
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.RANK_PANEL);
            }
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }


    public UISprite ScorePic;
    public UILabel ScoreTxt;
    public GameObject StartAgainBtn;

    /// <summary>
    /// Built once by RankLogic under ItemRoot from the RankItem template. Index i holds rank i+1.
    /// </summary>
    private List<RankItemInfo> itemList
    {
        get
        {
            if (null == _itemList)
            {
                _itemList = RankLogic.m_pIns.GetCurItemList(ItemRoot.transform,RankItem);
            }
            return _itemList;
        }
    }


    private void Awake()
    {
        m_pIns = this;
        // When the panel's slide-in tween finishes, PopPackageLogic refreshes the UI under
        // ItemRoot.
        EventDelegate.Add(GetComponent<TweenPosition>().onFinished, () =>
        {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(ItemRoot);
        });
        // The instance is published before the object is hidden, so the panel starts inactive but
        // reachable.
        gameObject.SetActive(false);
    }

    public void UpdatePlayerScore()
    {
        // Ranks are 1-based, so a LastRank of 3 updates itemList[2].
        itemList[RankLogic.m_pIns.LastRank - 1].SetScore(GameRunningData.m_pIns.SingleStatisticsInfo.Score);
    }

    public void EnterRankPanel(FinishPanelLogic _finishPanelLogic, bool _charaEnter)
    {
        curFinishPanelLogic = _finishPanelLogic;
        if (GameRunningData.m_pIns.ForceSeeRank)
        {
            GameRunningData.m_pIns.ForceSeeRank = false;
        }
        // Character-screen entry shows the stored single-run score and hides restart. A post-run
        // entry shows the current run's score and offers restart.
        if (_charaEnter)
        {
            ScorePic.spriteName = "Text_High";
            ExMethod.SetText(ScoreTxt, GameRunningData.m_pIns.SingleStatisticsInfo.Score);
            StartAgainBtn.SetActive(false);
        }
        else
        {
            ScorePic.spriteName = "Text_Results";
            ExMethod.SetText(ScoreTxt, RoleRunLogic.m_pIns.CurStatisticsInfo.Score);
            StartAgainBtn.SetActive(true);
        }

        showMode();

        string iconName = IconTool.GetRoleIconName(RankLogic.m_pIns.BestRole, string.Empty);
        itemList[RankLogic.m_pIns.LastRank - 1].UpdateIcon(iconName);
        // The rise is animated only when the ranks differ. changeRankAnim runs before the swap
        // loop because it relies on the unswapped order.
        if (RankLogic.m_pIns.LastRank != RankLogic.m_pIns.BestRank)
        {
            changeRankAnim();
            awardShow();
            RankItemInfo tmpItemInfo = null;
            // Bubbles the player's item up. With LastRank 5 and BestRank 2, the swaps at i=4, 3
            // and 2 move it from index 4 to index 1, shifting the passed items down one place.
            for (int i = RankLogic.m_pIns.LastRank - 1; i > RankLogic.m_pIns.BestRank - 1; i--)
            {
                tmpItemInfo = itemList[i];
                itemList[i] = itemList[i - 1];
                itemList[i - 1] = tmpItemInfo;
            }

            RankLogic.m_pIns.AcceptRankRiseAward();
            // LastRank is updated here, before the delayed callbacks run, so they read the new
            // value.
            RankLogic.m_pIns.LastRank = RankLogic.m_pIns.BestRank;

            Singleton<InvokeManager>.Instance.Invoke(1.0f, rankAnim2);
            Singleton<InvokeManager>.Instance.Invoke(1.0f, updateRankIcon);
            Singleton<InvokeManager>.Instance.Invoke(3.0f, showRankRiseAward);
        }
    }

    public Animation RankAnim;
    public GameObject BoostAnimObj;

    private void changeRankAnim()
    {
        int k = 0;
        // The player's item goes under AnimRoot2 and every item it overtakes goes under AnimRoot1.
        // k counts places risen, so 5 to 2 gives k=3 and plays "RankAnim3".
        itemList[RankLogic.m_pIns.LastRank - 1].transform.parent = AnimRoot2.transform;
        for (int i = RankLogic.m_pIns.LastRank - 1; i > RankLogic.m_pIns.BestRank - 1; i--)
        {
            itemList[i - 1].transform.parent = AnimRoot1.transform;
            k = k + 1;
        }
        SoundController.m_pIns.PlaySoundByName("Add");
        RankAnim.Play("RankAnim" + k);
    }

    public GameObject AnimRoot1;
    public GameObject AnimRoot2;

    private void rankAnim2()
    {
        string iconName = IconTool.GetRoleIconName(RankLogic.m_pIns.BestRole, string.Empty);
        RankItemInfo tempItem = BoostAnimObj.GetComponent<RankItemInfo>();
        tempItem.InitItemDec("Icon_Num" + RankLogic.m_pIns.BestRank, iconName, "你", GameRunningData.m_pIns.SingleStatisticsInfo.Score, false);
        BoostAnimObj.transform.localPosition = itemList[RankLogic.m_pIns.BestRank].transform.localPosition;
        BoostAnimObj.SetActive(true);
        BoostAnimObj.GetComponent<Animation>().Play();
    }

    private void updateRankIcon()
    {
        // Expects itemList to hold one more entry than RankInfo.RankConfigLst. Renumbers each icon
        // by its new position and moves the items back under ItemRoot, undoing the reparenting.
        for (int i = 0; i < RankInfo.RankConfigLst.Count+1; i++)
        {
            itemList[i].UpdateRankIcon("Icon_Num"+ (i+1), i);
            itemList[i].transform.parent = ItemRoot.transform;
        }
    }

    private List<GameObject> _roleModelLst;
    /// <summary>
    /// A copy of RoleModel's hero models, made on first use.
    /// </summary>
    private List<GameObject> roleModelLst
    {
        get
        {
            if (null == _roleModelLst)
            {
                _roleModelLst = new List<GameObject>();
                _roleModelLst.AddRange(RoleModel.m_pIns.HeroModelLst);
            }
            return _roleModelLst;
        }
    }

    private void showMode()
    {
        CameraController.m_pIns.MainPanelRoleResetCamera();
        CameraController.m_pIns.CharacterPanelRoleSetCamera();

        for (int i = 0; i < roleModelLst.Count; i++)
        {
            roleModelLst[i].SetActive(false);
        }

        // BestRole is a 1-based role type, so the model index is BestRole - 1. The previous
        // preview role and the model's scale are saved here for ResetModelAbout.
        curShowRoleNum = RankLogic.m_pIns.BestRole - 1;
        roleOri = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        CharacterPanelLogic.m_pIns.PreSeeRoleType = RankLogic.m_pIns.BestRole;
        roleModelLst[curShowRoleNum].SetActive(true);
        formerModelOri = roleModelLst[curShowRoleNum].transform.localScale;
        // Model indices 1, 2, 5 and 6 are scaled to 1.7; all others are scaled to 2.1.
        if (curShowRoleNum == 1 || curShowRoleNum == 2 || curShowRoleNum == 5 || curShowRoleNum == 6)
        {
            roleModelLst[curShowRoleNum].transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
        }
        else
        {
            roleModelLst[curShowRoleNum].transform.localScale = new Vector3(2.1f, 2.1f, 2.1f);
        }
        roleModelLst[curShowRoleNum].transform.localPosition = new Vector3(1f, 3.1f, 0f);
        // The hero's wing is hidden unless that role is at max level.
        if (!GameRunningData.m_pIns.RoleLevelMax(curShowRoleNum + 1))
        {
            CharacterManager.m_pIns.HideThisHeroWing(curShowRoleNum + 1);
        }
    }

    private void showRankRiseAward()
    {
        // Skips the payout if the player has left the rank panel within the three-second delay.
        if (UILogic.m_pIns.CurPanelName != PANEL_NAME.RANK_PANEL)
            return;
        SoundController.m_pIns.PlaySoundByName("LevelUp");
        for (int i = RankLogic.m_pIns.LastRank; i > RankLogic.m_pIns.BestRank; i--)
        {
            // The config list is indexed by rank - 1, so crossing into rank i-1 pays
            // RankConfigLst[i-2]. Coin, gem and chip rewards are added for each rank passed.
            RankAward tmpRankAward = RankInfo.RankConfigLst[i - 2].Award;

            GameRunningData.m_pIns.UpdateGold(tmpRankAward.Coin);
            GameRunningData.m_pIns.UpdateGem(tmpRankAward.Gem);
            GameRunningData.m_pIns.CollectionManager.GetItem((StudyItemType)tmpRankAward.ChipObj.CType, tmpRankAward.ChipObj.CCount);
        }
        PopPackageLogic.m_pIns.RankAwardTipObj.ShowRankUpAward(RankLogic.m_pIns.BestRank, RankInfo.RankConfigLst[RankLogic.m_pIns.BestRank - 1].Name);
    }

    private void awardShow()
    {
        PopPackageLogic.m_pIns.RankAwardTipObj.AwardShow(RankLogic.m_pIns.LastRank, RankLogic.m_pIns.BestRank);
    }

    private int roleOri;
    private int curShowRoleNum;

    public void Invoke_Return()
    {
        ResetModelAbout();
        UILogic.m_pIns.BringLastPanelIn();
    }

    public void Invoke_RestartBtn()
    {
        ResetModelAbout();
        curFinishPanelLogic.Invoke_RestartGame();
    }

    /// <summary>
    /// Puts the animation roots back at the origin and restores what showMode changed. Must run
    /// before leaving the panel.
    /// </summary>
    public void ResetModelAbout()
    {
        AnimRoot1.transform.localPosition = Vector3.zero;
        AnimRoot2.transform.localPosition = Vector3.zero;
        roleModelLst[curShowRoleNum].transform.localScale = formerModelOri;
        CharacterPanelLogic.m_pIns.PreSeeRoleType = roleOri;
    }

    private Vector3 formerModelOri = new Vector3(0, 0, 0);
    protected FinishPanelLogic curFinishPanelLogic;
}
