using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene script that switches the panels; the game opens on the start panel. A panel is made from
/// its prefab under PanelRootTrans the first time it is needed (RegistPanel), so its Awake sets
/// its instance; BringIn shows one panel and hides the current one; the history keeps the panels
/// to go back to.
/// </summary>
public class UILogic : MonoBehaviour
{
    public static UILogic m_pIns = null;

    public PANEL_NAME CurPanelName { get; private set; }

    /// <summary>
    /// The prefab of each panel.
    /// </summary>
    private static readonly IDictionary<PANEL_NAME, string> panelPathMap = new Dictionary<PANEL_NAME, string>()
    {
        { PANEL_NAME.INIT_PANEL, "Panel/InitPanel" },
        { PANEL_NAME.MAIN_PANEL, "Panel/MainPanel" },
        { PANEL_NAME.CHARACTER_PANEL, "Panel/CharacterPanel" },
        { PANEL_NAME.POWERUPS_PANEL, "Panel/PowerupsPanel" },
        { PANEL_NAME.UPGRADE_PANEL, "Panel/UpgradePanel" },
        { PANEL_NAME.ITEMBEGIN_PANEL, "Panel/ItemBeginPanel" },
        { PANEL_NAME.PAUSE_PANEL, "Panel/PausePanel" },
        { PANEL_NAME.LEVELPAUSE_PANEL, "Panel/LevelPausePanel" },
        { PANEL_NAME.FINISH_PANEL, "Panel/FinishPanel" },
        { PANEL_NAME.OPTIONS_PANEL, "Panel/OptionsPanel" },
        { PANEL_NAME.REGIST_PANEL, "Panel/RegistPanel" },
        { PANEL_NAME.MAIL_PANEL, "Panel/MailPanel" },
        { PANEL_NAME.QUESTION_PANEL, "Panel/QuestionPanel" },
        { PANEL_NAME.RANK_PANEL, "Panel/RankPanel" },
        { PANEL_NAME.RANKLST_PANEL, "Panel/RankLstPanel" },
        { PANEL_NAME.RANKDETAIL_PANEL, "Panel/RankDetailPanel" },
        { PANEL_NAME.RANKUP_PANEL, "Panel/RankUpPanel" },
        { PANEL_NAME.CURRANKRULE_PANEL, "Panel/CurRankRulePanel" },
        { PANEL_NAME.FUNNYRANKLST_PANEL, "Panel/FunnyRankLstPanel" },
        { PANEL_NAME.FUNNYRANKDETAIL_PANEL, "Panel/FunnyRankDetailPanel" },
        { PANEL_NAME.CHOICELEVEL_PANEL, "Panel/ChoiceLevelPanel" },
        { PANEL_NAME.LEVELINFO_PANEL, "Panel/LevelInfoPanel" },
        { PANEL_NAME.OPENBOX_PANEL, "Panel/OpenBoxPanel" },
        { PANEL_NAME.PKENTERANCEPANEL, "Panel/PKEntrancePanel" },
        { PANEL_NAME.PKTREEVIEWPANEL, "Panel/PKTreeViewPanel" },
        { PANEL_NAME.PKCHAMPIONPANEL, "Panel/PKChampionPanel" },
        { PANEL_NAME.QINZI_PANEL, "Panel/QinZiPanel" },
        { PANEL_NAME.QINZIRESULT_PANEL, "Panel/QinZiResultPanel" },
        { PANEL_NAME.VIPSYSTEM_PANEL, "Panel/VipSystemPanel" },
        { PANEL_NAME.LANTERNSHOPPANEL, "Panel/LanternShopPanel" },
        { PANEL_NAME.ACTIVITYCENTER_PANEL, "Panel/ActivityCenterPanel" },
        { PANEL_NAME.ENTITYSHOP_PANEL, "Panel/EntityShopPanel" },
    };

    /// <summary>
    /// The parent-child lottery (slot) shown over the parent-child result panel.
    /// </summary>
    public const string QZLotteryPanelPath = "Panel/QZLotteryPanel";

    public static string GetPanelPath(PANEL_NAME _panel)
    {
        return panelPathMap[_panel];
    }

    /// <summary>
    /// Where the panels are made.
    /// </summary>
    public Transform PanelRootTrans;
    /// <summary>
    /// Where PopPackageLogic puts the tips, above the panels.
    /// </summary>
    public Transform PopPackageRootTrans;
    /// <summary>
    /// The UI of the menus that a run closes (currency bars, backgrounds).
    /// </summary>
    public GameObject MenuUIRoot;
    /// <summary>
    /// The progress of the items in use during a run.
    /// </summary>
    public GameObject ItemProgressRoot;

    private readonly Dictionary<PANEL_NAME, GameObject> panelMap = new Dictionary<PANEL_NAME, GameObject>();
    private readonly List<PANEL_NAME> panelHistory = new List<PANEL_NAME>();
    private GameObject qzLotteryPanel;

    void Awake()
    {
        m_pIns = this;
        CurPanelName = PANEL_NAME.INIT_PANEL;
    }

    void Start()
    {
        // The in-run panel is there from the start, hidden.
        RegistPanel(PANEL_NAME.MAIN_PANEL);
        BringIn(CurPanelName);
    }

    #region 面板注册
    /// <summary>
    /// Makes the panel from its prefab once (its Awake runs now); it stays hidden unless it is the
    /// current panel.
    /// </summary>
    public void RegistPanel(PANEL_NAME _panel)
    {
        if (panelMap.ContainsKey(_panel) && panelMap[_panel] != null)
        {
            return;
        }
        GameObject _panelObj = createUnder(GetPanelPath(_panel), PanelRootTrans);
        panelMap[_panel] = _panelObj;
        _panelObj.SetActive(_panel == CurPanelName);
    }

    /// <summary>
    /// Destroys the panel; the next use makes it again.
    /// </summary>
    public void UnRegistPanel(PANEL_NAME _panel)
    {
        GameObject _panelObj;
        if (panelMap.TryGetValue(_panel, out _panelObj))
        {
            panelMap.Remove(_panel);
            Destroy(_panelObj);
        }
    }

    private GameObject createUnder(string _path, Transform _parent)
    {
        GameObject _obj = Instantiate(Resources.Load<GameObject>(_path));
        _obj.name = System.IO.Path.GetFileName(_path);
        _obj.transform.parent = _parent;
        _obj.transform.localPosition = Vector3.zero;
        _obj.transform.localScale = Vector3.one;
        return _obj;
    }
    #endregion

    #region 面板切换
    /// <summary>
    /// Shows the panel (made first if needed), sliding it in, and hides the current one.
    /// </summary>
    public void BringIn(PANEL_NAME _panel)
    {
        RegistPanel(_panel);
        GameObject _curObj;
        if (_panel != CurPanelName && panelMap.TryGetValue(CurPanelName, out _curObj) && _curObj != null)
        {
            _curObj.SetActive(false);
        }
        CurPanelName = _panel;
        GameObject _panelObj = panelMap[_panel];
        _panelObj.SetActive(true);
        TweenPosition _tween = _panelObj.GetComponent<TweenPosition>();
        if (_tween != null)
        {
            _tween.ResetToBeginning();
            _tween.PlayForward();
        }
        // Entering the hero panel runs its main entry: the hero, model, suits, prices and currencies.
        if (_panel == PANEL_NAME.CHARACTER_PANEL)
        {
            CharacterPanelLogic.m_pIns.Init();
        }
    }

    /// <summary>
    /// Keeps the panel to go back to.
    /// </summary>
    public void PushPanel(PANEL_NAME _panel)
    {
        // The panel already on top is not kept twice, so one back leaves it.
        if (panelHistory.Count > 0 && panelHistory[panelHistory.Count - 1] == _panel)
        {
            return;
        }
        panelHistory.Add(_panel);
    }

    /// <summary>
    /// The panel BringLastPanelIn goes back to (the current one when there is none).
    /// </summary>
    public PANEL_NAME LastPanelName
    {
        get { return panelHistory.Count > 0 ? panelHistory[panelHistory.Count - 1] : CurPanelName; }
    }

    /// <summary>
    /// Goes back: the last kept panel is taken off the history and brought in.
    /// </summary>
    public void BringLastPanelIn()
    {
        if (panelHistory.Count == 0)
        {
            return;
        }
        PANEL_NAME _last = LastPanelName;
        ExitLastPanelName();
        BringIn(_last);
    }

    /// <summary>
    /// Takes the last kept panel off the history without showing it.
    /// </summary>
    public void ExitLastPanelName()
    {
        if (panelHistory.Count > 0)
        {
            panelHistory.RemoveAt(panelHistory.Count - 1);
        }
    }

    /// <summary>
    /// The back history starts again (the main menu is its bottom).
    /// </summary>
    public void ResetPanelHistory()
    {
        panelHistory.Clear();
    }
    #endregion

    #region 游戏开始与结束
    /// <summary>
    /// A run starts or goes on: the menu UI closes and the item progress shows.
    /// </summary>
    public void GameStartCloseUI()
    {
        MenuUIRoot.SetActive(false);
        ItemProgressRoot.SetActive(true);
    }

    /// <summary>
    /// The run is over: the menu UI opens again.
    /// </summary>
    public void GameEndOpenUI()
    {
        MenuUIRoot.SetActive(true);
    }

    /// <summary>
    /// After the last death the finish panel comes in with the run's score and settles the run; the
    /// pause panel kept for the run is dropped, so going back from the finish panel leads to the
    /// panel the run was started from.
    /// </summary>
    public void EndGameOpenPanel()
    {
        if (panelHistory.Count > 0 && (LastPanelName == PANEL_NAME.PAUSE_PANEL || LastPanelName == PANEL_NAME.LEVELPAUSE_PANEL))
        {
            ExitLastPanelName();
        }
        BringIn(PANEL_NAME.FINISH_PANEL);
        FinishPanelLogic.m_pIns.SetTotalScore(RoleRunLogic.m_pIns.CurStatisticsInfo.Score);
        FinishPanelLogic.m_pIns.ShowNewRecord();
    }

    public void HideItemProgress()
    {
        ItemProgressRoot.SetActive(false);
    }
    #endregion

    /// <summary>
    /// The parent-child lottery, made hidden on first use; the caller shows it.
    /// </summary>
    public GameObject GetQZLotteryPanel()
    {
        if (qzLotteryPanel == null)
        {
            qzLotteryPanel = createUnder(QZLotteryPanelPath, PanelRootTrans);
            qzLotteryPanel.SetActive(false);
        }
        return qzLotteryPanel;
    }
}
