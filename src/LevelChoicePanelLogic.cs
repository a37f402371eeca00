using UnityEngine;

/// <summary>
/// The level choice panel and the box of the chosen level: a box is unlocked (a VIP reward) and
/// then opened; both are kept per level ("LevelBoxUnlocked"/"LevelBoxOpened" + level id). After a
/// purchase that was made for it, the box is unlocked or opened by itself.
/// </summary>
public class LevelChoicePanelLogic : BaseWin
{
    private static LevelChoicePanelLogic _pIns = null;
    public static LevelChoicePanelLogic m_pIns
    {
        get
        {
            // Registering the panel makes it and runs Awake, which sets _pIns.
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.CHOICELEVEL_PANEL);
            }
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }

    [SerializeField]
    private GameObject boxLockObj;
    [SerializeField]
    private GameObject boxClosedObj;
    [SerializeField]
    private GameObject boxOpenedObj;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// The highest opened level that the table holds is chosen as the panel shows, so Start always
    /// has a level.
    /// </summary>
    void OnEnable()
    {
        int _levelId = Singleton<LevelFinishLogic>.Instance.OpenedLevel;
        while (_levelId > 1 && Singleton<BoxContentManager>.Instance.GetLevelInfo(_levelId) == null)
        {
            _levelId--;
        }
        chooseLevel(_levelId);
    }

    private int curLevelId
    {
        get { return Singleton<LevelRoadConfigManager>.Instance.CurLevelId; }
    }

    /// <summary>
    /// The box of the chosen level is opened.
    /// </summary>
    public void AutoOpenBox()
    {
        LocalInfoLogic.m_pIns.SetInt("LevelBoxOpened" + curLevelId, 1);
        refreshBox();
        SoundController.m_pIns.PlaySoundByName("OpenBox");
    }

    /// <summary>
    /// The box of the chosen level is unlocked.
    /// </summary>
    public void AutoUnlockBox()
    {
        LocalInfoLogic.m_pIns.SetInt("LevelBoxUnlocked" + curLevelId, 1);
        refreshBox();
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    private void refreshBox()
    {
        bool _opened = LocalInfoLogic.m_pIns.GetInt("LevelBoxOpened" + curLevelId, 0) == 1;
        boxLockObj.SetActive(!_opened && LocalInfoLogic.m_pIns.GetInt("LevelBoxUnlocked" + curLevelId, 0) == 0);
        boxClosedObj.SetActive(!_opened);
        boxOpenedObj.SetActive(_opened);
    }

    /// <summary>
    /// A level of the map is chosen, if it is open: its goal and first road are set for the start
    /// button (GameUIController.Invoke_StartLevelGame).
    /// </summary>
    public void Invoke_ChooseLevel(int _levelId)
    {
        if (_levelId > Singleton<LevelFinishLogic>.Instance.OpenedLevel)
        {
            return;
        }
        chooseLevel(_levelId);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    private void chooseLevel(int _levelId)
    {
        Singleton<LevelRoadConfigManager>.Instance.InitLevelInfo(_levelId);
        Singleton<LevelFinishLogic>.Instance.InitLevelInfo();
        SceneBuilder.m_pIns.FirstRoadType = Singleton<BoxContentManager>.Instance.GetLevelInfo(_levelId).InitSceneType;
        refreshBox();
    }

    public void Invoke_BringLastPanelIn()
    {
        UILogic.m_pIns.BringLastPanelIn();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
