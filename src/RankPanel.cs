/*
 * Drives the leaderboard panel, which switches between the current-season view and the last-season
 * view. The two Invoke_Show methods each push a list to RankViewManager, reset the player's own
 * row, swap two groups of objects, set the theme labels and record the view in CurShowCurRank.
 * OnEnable uses that flag to restore the dark mask. Invoke_AttendRank checks the network and the
 * activity state, then starts rank mode through PrixLogic and opens the character panel. Update
 * redraws the season countdown every frame. While enabled, the panel listens to
 * ClientRankLogic.OnRankChangeEvent and shows a rank-up panel or a rank-down tip.
 */
using System;
using LitJson;
using UnityEngine;

public class RankPanel : BaseWin
{
    [SerializeField]
    protected GameObject refreshRootObj;

    [SerializeField]
    protected UILabel bottomDescTxt;

    #region 默认排行榜
    [SerializeField]
    protected RankViewItem ownRankInfoObj;
    #endregion

    #region 上次排行榜
    [SerializeField]
    protected GameObject lastRankResultRoot;

    [SerializeField]
    protected UILabel lastRankTxt;

    [SerializeField]
    protected GameObject lastRankNoneObj;
    #endregion

    [SerializeField]
    protected UIButton attendRankBtn;

    /// <summary>
    /// 当前的排行榜
    /// </summary>
    [SerializeField]
    protected GameObject[] clickCurRankResultShowObj;

    /// <summary>
    /// 上次的排行榜
    /// </summary>
    [SerializeField]
    protected GameObject[] clickLastRankResultShowObj;

    [SerializeField]
    protected GameObject scrollBar;

    /// <summary>
    /// 排名下降提示
    /// </summary>
    [SerializeField]
    protected GameObject rankDownwardTip;

    [SerializeField]
    protected UILabel lastRankTipTxt;

    [SerializeField]
    protected UILabel curRankTipTxt;

    [SerializeField]
    protected UILabel themeName;

    [SerializeField]
    protected UILabel themeDesc;

    [SerializeField]
    protected UISprite themeIcon;

    #region for data
    /// <summary>
    /// True while the current-season view is shown; OnEnable uses it to decide whether the
    /// last-rank mask should be visible.
    /// </summary>
    protected bool CurShowCurRank = true;

    #endregion

    #region for innner invoke

    #region static
    /// <summary>
    /// Set in Awake so other code can reach the panel through RankPanel.m_pIns.
    /// </summary>
    public static RankPanel m_pIns = null;

    void Awake()
    {
        m_pIns = this;

        // When the panel's TweenPosition finishes, PopPackageLogic is told to refresh
        // refreshRootObj.
        EventDelegate.Add(GetComponent<TweenPosition>().onFinished, () =>
        {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRootObj);
        });
    }

    void Start()
    {
        attendRankBtn.gameObject.SetActive(true);
        lastRankResultRoot.SetActive(false);
        PopPackageLogic.m_pIns.ShowBlackLastRankMask(false);

        // The list is refreshed at start only while the rank activity is running.
        if (Singleton<ClientRankLogic>.Instance.BInActivity)
        {
            RankViewManager.m_pIns.RefreshShow();
        }
    }
    #endregion

    #region interface
    /// <summary>
    /// 初始化后，准备显示
    /// </summary>
    public void PreSet()
    {
        themeName.SetText(string.Empty);

        // The own row is filled only when own current-rank info already exists.
        if (Singleton<ClientRankLogic>.Instance.OwnCurRankInfo != null)
        {
            ownRankInfoObj.Init(Singleton<ClientRankLogic>.Instance.OwnCurRankInfo);
        }
    }

    public void Invoke_ShowCurRankLst()
    {
        // Without valid server time or a running activity, the view stays as it is.
        if (!Singleton<ServerTimeManager>.Instance.TickEnable)
        {
            return;
        }

        if (!Singleton<ClientRankLogic>.Instance.BInActivity)
        {
            return;
        }

        if (!scrollBar.gameObject.activeSelf)
        {
            scrollBar.gameObject.SetActive(true);
        }

        if (Singleton<ClientRankLogic>.Instance.CanNewRankStartTipShow())
        {
            PopPackageLogic.m_pIns.NewRankOpenTipObj.Show(true);
        }

        RankViewManager.m_pIns.ShowMailInfo(Singleton<ClientRankLogic>.Instance.CurRankManager.ItemLst);
        ownRankInfoObj.Init(Singleton<ClientRankLogic>.Instance.OwnCurRankInfo);
        attendRankBtn.gameObject.SetActive(true);
        lastRankResultRoot.SetActive(false);
        PopPackageLogic.m_pIns.ShowBlackLastRankMask(false);

        // Both arrays are walked with the same index, so clickLastRankResultShowObj needs at least
        // as many entries as clickCurRankResultShowObj. The current view hides the first group and
        // shows the second; the last-season view does the reverse.
        for (int _i = 0;_i < clickCurRankResultShowObj.Length;_i++)
        {
            clickCurRankResultShowObj[_i].SetActive(false);
            clickLastRankResultShowObj[_i].SetActive(true);
        }

        CurShowCurRank = true;
        bottomDescTxt.gameObject.SetActive(true);
        themeName.SetText(Singleton<ClientRankLogic>.Instance.CurRankSeasonInfo.RankName);
        // The countdown label is turned back on; Update fills it only while the label is active.
        themeDesc.SetText(@"大奖赛单局中[5df5ff]获得最高分[-]");
        themeIcon.SetSpriteDynamicMax(ATLAS_TYPE.EXTRA_ATLAS, "ICON_Fraction", 50);
    }

    public void Invoke_ShowLastRankLst()
    {
        if (scrollBar.gameObject.activeSelf)
        {
            scrollBar.gameObject.SetActive(false);
        }

        if (Singleton<ClientRankLogic>.Instance.CanLastRankEndTipShow())
        {
            PopPackageLogic.m_pIns.RankEndTipObj.Show(true);
        }

        // When no last-season manager exists, the list already on screen is left in place.
        if (Singleton<ClientRankLogic>.Instance.LastRankManager != null)
        {
            RankViewManager.m_pIns.ShowMailInfo(Singleton<ClientRankLogic>.Instance.LastRankManager.ItemLst);
        }
        ownRankInfoObj.Init(Singleton<ClientRankLogic>.Instance.OwnLastRankInfo);
        attendRankBtn.gameObject.SetActive(false);

        // OwnLastRankInfo must not be null; a negative rank shows lastRankNoneObj instead of a
        // number.
        int _last = Singleton<ClientRankLogic>.Instance.OwnLastRankInfo.CurRank;

        if (_last < 0)
        {
            lastRankTxt.gameObject.SetActive(false);
            lastRankNoneObj.SetActive(true);
        }
        else
        {
            lastRankNoneObj.SetActive(false);
            lastRankTxt.gameObject.SetActive(true);
            lastRankTxt.SetText(_last);
        }

        lastRankResultRoot.SetActive(true);
        PopPackageLogic.m_pIns.ShowBlackLastRankMask(true);

        for (int _i = 0;_i < clickCurRankResultShowObj.Length;_i++)
        {
            clickCurRankResultShowObj[_i].SetActive(true);
            clickLastRankResultShowObj[_i].SetActive(false);
        }

        CurShowCurRank = false;
        PopPackageLogic.m_pIns.ShowBlackLastRankMask(true);
        // Hiding this label also stops the countdown, because Update clears it while it is
        // inactive.
        bottomDescTxt.gameObject.SetActive(false);

        // Without last-season info, an error is logged and the theme labels keep their previous
        // values.
        if (Singleton<ClientRankLogic>.Instance.LastRankSeasonInfo == null)
        {
            UnityEngine.Debug.LogError(@"todo:		LastRankSeasonInfo is NULL !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        }
        else
        {
            themeName.SetText(Singleton<ClientRankLogic>.Instance.LastRankSeasonInfo.RankName);
            themeDesc.SetText(@"大奖赛单局中[5df5ff]获得最高分[-]");
            themeIcon.SetSpriteDynamicMax(ATLAS_TYPE.EXTRA_ATLAS, "ICON_Fraction", 52);
        }
    }

    public void Invoke_AttendRank()
    {
        // checkNetTip shows its own tip on failure, so the attend action simply stops.
        if (!checkNetTip())
        {
            return;
        }

        PopPackageLogic.m_pIns.ShowBlackLastRankMask(false);
        // Rank mode is switched on before the character panel opens.
        Singleton<PrixLogic>.Instance.GameStart_Rank();
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.RANKLST_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    bool checkNetTip()
    {
        if (!Singleton<ServerTimeManager>.Instance.TickEnable)
        {
            PopPackageLogic.m_pIns.CommonTipObj.Show(true, "当前网络异常，请确保网络通畅后重新进入游戏！");
            return false;
        }

        if (!Singleton<ClientRankLogic>.Instance.BInActivity)
        {
            PopPackageLogic.m_pIns.CommonTipObj.Show(true, "本期大奖赛已结束，请期待下一期比赛！");
            return false;
        }

        return true;
    }

    void Update()
    {
        // The countdown shows only when server time is valid, the activity is running and the
        // label is active; in every other case it is cleared.
        if (!Singleton<ServerTimeManager>.Instance.TickEnable || !Singleton<ClientRankLogic>.Instance.BInActivity || !bottomDescTxt.gameObject.activeSelf)
        {
            bottomDescTxt.SetText(string.Empty);
        }
        else
        {
            bottomDescTxt.SetText(getCountDownTimeStr(Singleton<ClientRankLogic>.Instance.CurRankSeasonInfo.EndTime, Singleton<ServerTimeManager>.Instance.CurTime));
        }
    }

    /// <summary>
    /// Zero parts are left out. Example: 1 day, 0 hours, 5 minutes and 30 seconds remaining gives
    /// "剩余时间：1天5分钟30秒". An end time at or before now gives an empty string, and less than one
    /// second left gives only the prefix.
    /// </summary>
    protected virtual string getCountDownTimeStr(DateTime _endTime, DateTime _curTime)
    {
        string timestring = string.Empty;

        if (_endTime.CompareTo(_curTime) > 0)
        {
            timestring += @"剩余时间：";
            TimeSpan _timeSpan = _endTime.Subtract(_curTime);

            if (_timeSpan.Days > 0)
            {
                timestring += _timeSpan.Days + @"天";
            }

            if (_timeSpan.Hours > 0)
            {
                timestring += _timeSpan.Hours + @"小时";
            }

            if (_timeSpan.Minutes > 0)
            {
                timestring += _timeSpan.Minutes + @"分钟";
            }

            if (_timeSpan.Seconds > 0)
            {
                timestring += _timeSpan.Seconds + @"秒";
            }
        }

        return timestring;
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
        PopPackageLogic.m_pIns.ShowBlackLastRankMask(false);
    }

    public void Invoke_RankRule()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.CURRANKRULE_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.RANKLST_PANEL);
        CurRankRulePanelLogic.m_pIns.RefreshShow();
        PopPackageLogic.m_pIns.ShowBlackLastRankMask(false);
    }
    #endregion

    void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so the handler runs only while the panel is
        // enabled.
        ClientRankLogic.OnRankChangeEvent += onRankChangeHandler;

        if (PopPackageLogic.m_pIns != null)
        {
            // Re-applies the mask state for whichever view was shown when the panel was last left.
            PopPackageLogic.m_pIns.ShowBlackLastRankMask(!CurShowCurRank);
        }

        Singleton<FunnyRankLogic>.Instance.IsFromFunnyRankPanel = false;
    }

    void OnDisable()
    {
        ClientRankLogic.OnRankChangeEvent -= onRankChangeHandler;
        PopPackageLogic.m_pIns.ShowBlackLastRankMask(false);
    }

    /// <summary>
    /// _status true means the rank went up and false means it went down. Each case is dropped when
    /// the two entries it compares belong to different seasons.
    /// </summary>
    void onRankChangeHandler(RankItem _lastRankInfo, RankItem _curRankInfo, RankItem _curOtherRankInfo, bool _status)
    {
        if (_status)    //上升引导
        {
            if (_curOtherRankInfo.CurSeasonID != _curRankInfo.CurSeasonID)
            {
                return;
            }

            // The rank-up panel opens with the previous entry, the new entry and the other
            // player's entry.
            UILogic.m_pIns.BringIn(PANEL_NAME.RANKUP_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.RANKLST_PANEL);
            RankUpPanel.m_pIns.Init(_lastRankInfo, _curRankInfo, _curOtherRankInfo);
            SoundController.m_pIns.PlaySoundByName("Settlement of accounts");
        }
        else        //下降提示
        {
            if (_lastRankInfo.CurSeasonID != _curRankInfo.CurSeasonID)
            {
                return;
            }

            // The tip shows the previous and the new rank numbers.
            rankDownwardTip.SetActive(true);
            lastRankTipTxt.SetText(_lastRankInfo.CurRank);
            curRankTipTxt.SetText(_curRankInfo.CurRank);
        }
    }

    #region on error state to next tick

    public void Invoke_CloseRankDownwardTip()
    {
        rankDownwardTip.SetActive(false);
    }

    public void Invoke_RankDownGoToGame()
    {
        rankDownwardTip.SetActive(false);
        // Closes the tip and then follows the same path as the attend button, including the
        // network and activity checks.
        Invoke_AttendRank();
    }
    #endregion

    #endregion
}
