/*
 * Runs the end-of-run results screen. It shows coins, gems, score, distance and kill count,
 * applies reward multipliers, records daily and all-time best scores, and routes the player to
 * restart, upgrades, powerups, sharing or ranks. The setters SetTotalScore, SetEachScoreBuffValue
 * and SetEachCoinBuffValue store inputs that UpdateData reads when ShowNewRecord runs it.
 * UpdateData settles records through laterSettlement, then writes totals and currency either at
 * once or after the RoleMaxReward coroutine has scaled gold and gems. Labels follow the live run
 * statistics through handlers bound in OnEnable and unbound in OnDisable. Most buttons stay inert
 * until couldExitFinishPanel turns true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinishPanelLogic : BaseWin {
    [SerializeField]
    private UIPlayTween[] forceColseTweenArr;

    [SerializeField]
    private GameObject[] qinZiShowArr;

    [SerializeField]
    private GameObject[] qinZiHideArr;

    public UILabel CoinNumText;
    public UILabel JewelNumText;
    public UILabel TotalScoreText;
    public UILabel DistanceText;
    public UILabel GhostKillText;
    [SerializeField]
    private UISprite ghostKillIcon;
    [SerializeField]
    private UILabel ghostKillDesc;
    /// <summary>
    /// Gate for the restart, powerup, upgrade, share and rank buttons. setCouldExit sets it 2
    /// seconds after UpdateData, ShowNewRecord sets it directly for tutorial and PK runs, and
    /// ShowSpecialEffect clears it.
    /// </summary>
    protected bool couldExitFinishPanel = false;
    public UISprite StarSprite;
    float starRotSpeed = 0.8f;
    [SerializeField]
    private UISprite bg;
    [SerializeField]
    private GameObject refreshRoot;

    public float nextPlayTimer = 1.0f;
    private float timer = 0;
    private int index = 0;
    /// <summary>
    /// Sum of the five score buff fractions, rebuilt on each UpdateData call.
    /// </summary>
    private float scoreNumber = 0;
    /// <summary>
    /// Sum of the four coin buff fractions, rebuilt on each UpdateData call; only used for the
    /// percentage label.
    /// </summary>
    private float coinNumber = 0;
    /// <summary>
    /// Final multipliers chosen by RoleMaxReward and applied to the run's Gem and Gold.
    /// </summary>
    private float gemRate = 0f;
    private float coinRate = 0f;

    public GameObject NewRecord;
    public UILabel text_highRecord;
    public UISprite pic_theResults;
    public Animation theResultAnim;
    public bool newHisRecord = false;
    /// <summary>
    /// Best score of the day read from local storage by laterSettlement, compared with the current
    /// run.
    /// </summary>
    int toDayScore = 0;
    public bool toDayBestScore = false;

    public GameObject ShareAwardTipObj;
    public GameObject SharaBtnObj;
    ShareSuccessAwardTip _shareSuccessAwardTipObj;

    public GameObject CoinBuffObj;
    public GameObject ScoreBuffObj;
    public GameObject RoleMaxBuffObj;
    public GameObject ActivityAwardBuffObj;
    public GameObject VipAwardBuffObj;

    public Animation ScoreEffectAnim;
    public Animation CoinEffectAnim;
    public Animation CandyEffectAnim;

    public GameObject AnimaObj1;
    public GameObject AnimaObj2;
    public Animation anim_1;
    public Animation anim_2;
    public UILabel GemAddition_lab;
    public UILabel CoinAddition_lab;
    public Animation[] BuffAnim;

    public UILabel ScoreBuffNumber;//局内分数加成百分比显示文本
    public UILabel CoinBuffNumber;//局内金币加成百分比显示文本
    /// <summary>
    /// Slots are filled in a fixed order by SetEachScoreBuffValue; UpdateData sums all of them, so
    /// the order only matters to callers.
    /// </summary>
    float[] scoreBuffPreNumber = new float[5];
    /// <summary>
    /// Filled by SetEachCoinBuffValue. Summed for the label in UpdateData and again added onto
    /// coinRate in RoleMaxReward.
    /// </summary>
    float[] coinBuffPreNumber = new float[4];
    /// <summary>
    /// Coin, score and VIP buff objects replayed by playTween; each entry needs a TweenScale and a
    /// TweenAlpha component.
    /// </summary>
    List<GameObject> BuffObjLst = new List<GameObject>();
    /// <summary>
    /// Score shown by showTotalScore and written into CurStatisticsInfo.Score by UpdateData; set
    /// only through SetTotalScore.
    /// </summary>
    private int totalScore;
    public bool IsForceIntoUpgrade = false;

    bool couldEnterRank = false;
    RankAskTip _rankAskTypObj;
    [SerializeField]
    private UILabel enterRankLstTxt;
    [SerializeField]
    private UILabel restartGameTxt;

    [SerializeField]
    private UIButton invokeBtn;
    [SerializeField]
    private UIButton returnBtn;
    [SerializeField]
    private UIButton rankBtn;

    private IRank _curRankLogic;
    /// <summary>
    /// Created on first use so the rank-list logic exists only if a rank-list button is pressed.
    /// </summary>
    private IRank curRankLogic {
        get {
            if (null == _curRankLogic) {
                _curRankLogic = new EnterRankLogic();
            }
            return _curRankLogic;
        }
    }

    private IFunnyRank _curFunnuyRankLogic;
    private IFunnyRank curFunnuyRankLogic {
        get {
            if (null == _curFunnuyRankLogic) {
                _curFunnuyRankLogic = new EnterFunnyRankLogic();
            }
            return _curFunnuyRankLogic;
        }
    }

    [SerializeField]
    private UILabel couldUpgradeNumTxt;
    private static FinishPanelLogic _pIns = null;
    /// <summary>
    /// If no instance exists yet, asks UILogic to register the finish panel, then returns _pIns,
    /// which only Awake assigns.
    /// </summary>
    public static FinishPanelLogic m_pIns {
        get {
            if (_pIns == null) {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.FINISH_PANEL);
            };
            return FinishPanelLogic._pIns;
        }
        private set {
            FinishPanelLogic._pIns = value;
        }
    }

    /// <summary>
    /// Assigns the singleton before anything else, so code reached from here can use m_pIns without
    /// registering the panel a second time.
    /// </summary>
    private void Awake() {
        m_pIns = this;
        RoleRunLogic.m_pIns.BindFinishPanel(this);
        for (int i = 0; i < forceColseTweenArr.Length; i++) {
            if (forceColseTweenArr[i] != null) {
                Singleton<InitPanelData>.Instance.RegistTween(forceColseTweenArr[i]);
            }
        }
        InitFinishPanel();
        // Each time this panel's TweenPosition finishes, PopPackageLogic refreshes the UI under
        // refreshRoot. The component must exist on this object.
        EventDelegate.Set(this.GetComponent<TweenPosition>().onFinished, delegate () {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRoot);
        });

        UIBackgroundFit.AdaptiveBG(bg);

        // Keeps the upgrade-count badge current while the panel lives; OnEnable also pushes the
        // current count once.
        Singleton<PowerupLogic>.Instance.OnCouldUpgradeNumChangeEvent += onCouldUpgradeNumChangeHandler;

        BuffObjLst.Add(CoinBuffObj);
        BuffObjLst.Add(ScoreBuffObj);
        BuffObjLst.Add(VipAwardBuffObj);

        // Plain assignment, so this replaces any handler already set on that event rather than
        // adding to it.
        GameRunningData.m_pIns.OnForceSeeRankStateChangeEvent = onForceSeeRankStateChangeHandler;
    }

    /// <summary>
    /// When forced to see the rank, the main button shows the continue text and return is hidden,
    /// so the player goes on to the rank panel (see Invoke_RestartGame).
    /// </summary>
    private void onForceSeeRankStateChangeHandler(bool _state) {
        if (_state) {
            restartGameTxt.SetText("继续");
            returnBtn.gameObject.SetActive(false);
        } else {
            restartGameTxt.SetText("重新开始");
            returnBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// True shows the QinZi-only objects and hides the regular ones; false does the reverse.
    /// </summary>
    void refreshQinZi(bool _state) {
        for (int i = 0; i < qinZiHideArr.Length; i++) {
            qinZiHideArr[i].SetActive(!_state);
        }

        for (int i = 0; i < qinZiShowArr.Length; i++) {
            qinZiShowArr[i].SetActive(_state);
        }
    }

    /// <summary>
    /// Picks what TotalScoreText shows. In QinZi mode the value depends on the child's goal, e.g.
    /// with MOREFRUIT the label shows TotalFruit and QinZiLogic stores the same number as the game
    /// result. Only HIGHERSCORE, and ordinary modes, schedule showTotalScore 1.5 seconds later,
    /// which overwrites the label with totalScore. PK mode leaves the label alone.
    /// </summary>
    private void refresh() {
        if (Singleton<GameModeControl>.Instance.IsInQinZiMode()) {
            ScoreBuffObj.SetActive(false);
            int _showResult = 0;
            switch (QinZiLogic.m_pIns.ChildInfo.CurGoal) {
                case QinZiGameTarget.HIGHERSCORE:
                    _showResult = totalScore;
                    Singleton<InvokeManager>.Instance.Invoke(1.5f, showTotalScore);
                    break;

                case QinZiGameTarget.MORECOINS:
                    _showResult = Singleton<GameRunningInfo>.Instance.TotalCoin;
                    break;

                case QinZiGameTarget.MOREFRUIT:
                    _showResult = Singleton<GameRunningInfo>.Instance.TotalFruit;
                    break;

                case QinZiGameTarget.MOREMONSTER:
                    _showResult = Singleton<GameRunningInfo>.Instance.TotalMonster;
                    break;

                case QinZiGameTarget.MORENUMBER:
                    _showResult = Singleton<GameRunningInfo>.Instance.TotalNumber;
                    break;
            }
            QinZiLogic.m_pIns.CurrentGameResult = _showResult;
            TotalScoreText.SetText(_showResult);
        } else {
            if (Singleton<GameModeControl>.Instance.IsInPKMode()) {

            } else {
                Singleton<InvokeManager>.Instance.Invoke(1.5f, showTotalScore);
            }
        }
    }

    /// <summary>
    /// The order matters: buff totals, exit unlock timer, score, settlement, then totals and currency.
    /// The records in laterSettlement must be final before currency is written.
    /// </summary>
    public void UpdateData() {
        scoreNumber = 0;
        coinNumber = 0;
        newHisRecord = false;
        toDayBestScore = false;
        // E.g. buffs of 0.25 and 0.25 with the rest 0 give scoreNumber 0.5 and the label "50%". A
        // sum of zero leaves the buff object in the state hideBuffObj left it.
        for (int i = 0; i < scoreBuffPreNumber.Length; i++) {
            scoreNumber += scoreBuffPreNumber[i];
        }

        for (int i = 0; i < coinBuffPreNumber.Length; i++) {
            coinNumber += coinBuffPreNumber[i];
        }

        if (scoreNumber != 0) {
            ScoreBuffObj.SetActive(true);
            ScoreBuffNumber.SetText(scoreNumber * 100 + "%");
        }
        if (coinNumber != 0)
        {
            CoinBuffObj.SetActive(true);
            CoinBuffNumber.SetText(coinNumber * 100 + "%");
        }
        // Buttons unlock 2 seconds after settlement starts, independent of how long the reward
        // coroutine runs.
        Singleton<InvokeManager>.Instance.Invoke(2.0f, setCouldExit);
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            // Outside the tutorial, the score passed to SetTotalScore becomes the run's statistics
            // score before records are compared.
            RoleRunLogic.m_pIns.CurStatisticsInfo.Score = totalScore;

            // Ordinary modes only: push the score to the rank panel and let RankLogic check
            // whether the player moved up.
            if (!Singleton<GameModeControl>.Instance.IsInQinZiMode() && !Singleton<GameModeControl>.Instance.IsInRankMode() && !Singleton<GameModeControl>.Instance.IsInPKMode()) {
                RankPanelLogic.m_pIns.UpdatePlayerScore();
                RankLogic.m_pIns.WhetherRankingRise();
            }

        }
        // Runs before currency is written in either branch below, so record checks see
        // unmultiplied statistics and the single-run record is stored first.
        laterSettlement();

        // Any of max role level, activity award or VIP level above zero defers totals and currency
        // to RoleMaxReward, which scales Gem and Gold first. Otherwise the raw values are written
        // straight away.
        if (GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType) || GameRunningData.m_pIns.m_bIsActivityAwared || Singleton<VipRunningData>.Instance.CurVipLevel > 0) {
            StartCoroutine("RoleMaxReward");
        } else {
            GameRunningData.m_pIns.UpdateTotalStatisticsInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
            GameRunningData.m_pIns.UpdateCurrencyInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
            refresh();
        }

        for (int i = 0; i < BuffAnim.Length; i++) {
            BuffAnim[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the score effect and shows totalScore; called through InvokeManager 1.5 seconds after
    /// refresh.
    /// </summary>
    private void showTotalScore() {
        ScoreEffectAnim.gameObject.SetActive(true);
        ScoreEffectAnim.Play();
        TotalScoreText.SetText(totalScore);
    }

    /// <summary>
    /// Scales are reset to one here because playTween animates the buff objects' scale from its
    /// starting value.
    /// </summary>
    void setCouldExit() {
        CoinBuffObj.transform.localScale = Vector3.one;
        ScoreBuffObj.transform.localScale = Vector3.one;
        couldExitFinishPanel = true;
    }

    //增加角色满级的奖励
    IEnumerator RoleMaxReward()
    {
        yield return new WaitForSeconds(1f);
        // Activity rates are read after the wait, so they reflect the values at that moment rather
        // than when UpdateData ran.
        var tGemRate = ActivityLogic.m_pIns.GemRate;
        var tCoinRate = ActivityLogic.m_pIns.CoinRate;
        if (GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType) && GameRunningData.m_pIns.m_bIsActivityAwared)
        {
            // Outside rank and endless modes the activity bonus is dropped, leaving the flat
            // doubling from max level.
            if (!Singleton<GameModeControl>.Instance.IsInRankMode() && !Singleton<GameModeControl>.Instance.IsInEndlessMode())
            {
                tGemRate = 0;
                tCoinRate = 0;
            }
            gemRate = 2 + tGemRate;
            GemAddition_lab.SetText("X" + gemRate);
            coinRate = 2 + tCoinRate;
            CoinAddition_lab.SetText("X" + coinRate);
            RoleMaxBuffObj.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            RoleMaxBuffObj.SetActive(false);
            ActivityAwardBuffObj.SetActive(true);
            yield return new WaitForSeconds(0.3f);
        }
        else if (GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType) && !GameRunningData.m_pIns.m_bIsActivityAwared)
        {
            gemRate = 2;
            coinRate = 2;
            GemAddition_lab.SetText("X" + gemRate);
            CoinAddition_lab.SetText("X" + coinRate);
            RoleMaxBuffObj.SetActive(true);
            yield return new WaitForSeconds(0.3f);
        }
        else if (!GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType) && GameRunningData.m_pIns.m_bIsActivityAwared)
        {
            // Outside rank and endless modes the activity multiplier is fixed at 1; inside them
            // the activity rates are used directly as multipliers.
            if (!Singleton<GameModeControl>.Instance.IsInRankMode() && !Singleton<GameModeControl>.Instance.IsInEndlessMode())
            {
                tGemRate = 1;
                tCoinRate = 1;
            }
            gemRate = tGemRate;
            GemAddition_lab.SetText("X" + gemRate);
            coinRate = tCoinRate;
            RoleMaxBuffObj.SetActive(false);
            CoinAddition_lab.SetText("X" + coinRate);
            ActivityAwardBuffObj.SetActive(true);
            yield return new WaitForSeconds(0.3f);
        }
        else
        {
            // Reached when neither max level nor the activity flag holds at this point, e.g. when
            // only the VIP level started the coroutine; multipliers start at 1.
            gemRate = 1;
            coinRate = 1;
        }

        // The VIP bonus goes onto the coin rate only; gems keep gemRate. The badge is shown only
        // for a nonzero VIP level.
        coinRate += Singleton<VipRunningData>.Instance.GetVipInfo().UPCoinRate4Show;
        if (Singleton<VipRunningData>.Instance.CurVipLevel != 0)
        {
            RoleMaxBuffObj.SetActive(false);
            ActivityAwardBuffObj.SetActive(false);
            CoinAddition_lab.SetText("X" + coinRate);
            VipAwardBuffObj.SetActive(true);
            yield return new WaitForSeconds(0.3f);
        }

        CandyEffectAnim.gameObject.SetActive(true);
        CandyEffectAnim.Play();
        CoinEffectAnim.gameObject.SetActive(true);
        CoinEffectAnim.Play();
        AnimaObj1.SetActive(true);
        AnimaObj2.SetActive(true);
        anim_1.gameObject.SetActive(true);
        anim_1.Play();
        anim_2.gameObject.SetActive(true);
        anim_2.Play();
        // The coin buff fractions are added to the rate here as well as being shown as a
        // percentage in UpdateData.
        for (int i = 0; i < coinBuffPreNumber.Length; i++)
        {
            coinRate += coinBuffPreNumber[i];
        }
        // The cast truncates toward zero, e.g. 7 gems at rate 1.5 give 10.
        RoleRunLogic.m_pIns.CurStatisticsInfo.Gem = (int)(RoleRunLogic.m_pIns.CurStatisticsInfo.Gem * gemRate);
        RoleRunLogic.m_pIns.CurStatisticsInfo.Gold = (int)(RoleRunLogic.m_pIns.CurStatisticsInfo.Gold * coinRate);
        // refresh runs before the totals are written, in the same order-sensitive position the
        // non-coroutine branch uses after its writes.
        refresh();
        GameRunningData.m_pIns.UpdateTotalStatisticsInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
        GameRunningData.m_pIns.UpdateCurrencyInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
        // Keeps the coroutine alive until the longer effects have had time to play; nothing
        // follows the wait.
        yield return new WaitForSeconds(anim_2.clip.length + CandyEffectAnim.clip.length);
    }

    #region 触发事件
    //开始游戏按钮触发
    public void Invoke_RestartGame() {
        // Locked until the exit delay ends, unless the tutorial is running.
        if (!couldExitFinishPanel && !Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }


        // During the tutorial the button passes the gate above but still does nothing.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        // When the rank must be seen first, the button opens the rank panel instead of restarting.
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable && GameRunningData.m_pIns.ForceSeeRank) {
            UILogic.m_pIns.BringIn(PANEL_NAME.RANK_PANEL);
            RankPanelLogic.m_pIns.EnterRankPanel(this, true);
            return;
        }


        // Restart sequence: reset cameras and the role, start the game, reset the main panel
        // counter, then bring in the main panel and push the character and pause panels.
        CameraController.m_pIns.MainPanelRoleSetCamera();
        CameraController.m_pIns.CharacterPanelRoleResetCamera();
        RoleControl.m_pIns.Reset();
        GameUIController.m_pIns._invoke_StartGame();
        MainPanelLogic.m_pIns.surplusNumberInit();
        UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAUSE_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");

        // Clears the buff and animation objects so they are not visible when the panel is shown
        // again.
        DisableSomeObj();
    }
    /// <summary>
    /// Disable动画结束后不该出现的对象
    /// </summary>
    void DisableSomeObj()
    {
        ScoreBuffObj.SetActive(false);
        CoinBuffObj.SetActive(false);
        RoleMaxBuffObj.SetActive(false);
        AnimaObj1.SetActive(false);
        AnimaObj2.SetActive(false);
    }
    //打开道具界面触发
    public void Invoke_PowerupItem() {
        // Tutorial mode bypasses the exit lock here, unlike Invoke_Share and Invoke_EnterRank.
        if (!couldExitFinishPanel && !Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }

        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        // The finish panel is pushed after the powerups panel is brought in, the same pattern used
        // by the upgrade and QinZi paths.
        UILogic.m_pIns.PushPanel(PANEL_NAME.FINISH_PANEL);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Prop);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    //打开升级界面触发
    public void Invoke_UpgradeRole() {
        if (!couldExitFinishPanel && !Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        // The character panel is set up without auto-fixing the role before the upgrade panel is
        // shown.
        CharacterPanelLogic.m_pIns.NeedAutoFixedRole = false;
        CharacterPanelLogic.m_pIns.Init(false);
        UILogic.m_pIns.BringIn(PANEL_NAME.UPGRADE_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.FINISH_PANEL);
        UpgradePanelLogic.m_pIns.InitShow();
    }
    #endregion

    #region Bind_UpdateInfoShow

    /// <summary>
    /// Each value is pushed once at once, then the handler is added or removed. This is called with
    /// true in OnEnable and false in OnDisable. The calls must stay paired, or score, gold, gem,
    /// distance and kill handlers fire more than once.
    /// </summary>
    private void bindCurStatisticsInfoShow(CurStatistics _curStatisticsInfo, bool _bind) {
        // Each value is pushed to its label before the subscription changes, so labels are correct
        // even if no change event follows.
        onGoldChangeEventHandler(_curStatisticsInfo.Gold);
        if (_bind) {
            _curStatisticsInfo.OnGoldChangeEvent += onGoldChangeEventHandler;
        } else {
            _curStatisticsInfo.OnGoldChangeEvent -= onGoldChangeEventHandler;
        }

        onGemChangeEventHandler(_curStatisticsInfo.Gem);
        if (_bind) {
            _curStatisticsInfo.OnGemChangeEvent += onGemChangeEventHandler;
        } else {
            _curStatisticsInfo.OnGemChangeEvent -= onGemChangeEventHandler;
        }

        onScoreChangeEventHandler(_curStatisticsInfo.Score);
        if (_bind) {
            _curStatisticsInfo.OnScoreChangeEvent += onScoreChangeEventHandler;
        } else {
            _curStatisticsInfo.OnScoreChangeEvent -= onScoreChangeEventHandler;
        }

        onLengthChangeEventHandler(_curStatisticsInfo.Length);
        if (_bind) {
            _curStatisticsInfo.OnLengthChangeEvent += onLengthChangeEventHandler;
        } else {
            _curStatisticsInfo.OnLengthChangeEvent -= onLengthChangeEventHandler;
        }

        onMonsterKillChangeEventHandler(_curStatisticsInfo.MonsterKill);
        if (_bind) {
            _curStatisticsInfo.OnMonsterKillChangeEvent += onMonsterKillChangeEventHandler;
        } else {
            _curStatisticsInfo.OnMonsterKillChangeEvent -= onMonsterKillChangeEventHandler;
        }
    }

    private void onGoldChangeEventHandler(int obj) {
        CoinNumText.SetText(obj);
    }

    private void onGemChangeEventHandler(int obj) {
        JewelNumText.SetText(obj);
    }

    /// <summary>
    /// In QinZi mode TotalScoreText holds the goal result from refresh or ShowNewRecord, so score
    /// changes must not overwrite it.
    /// </summary>
    private void onScoreChangeEventHandler(int obj) {
        if (!Singleton<GameModeControl>.Instance.IsInQinZiMode()) {
            TotalScoreText.SetText(obj);
        }
    }

    private void onLengthChangeEventHandler(int obj) {
        DistanceText.SetText(obj);
    }

    private void onMonsterKillChangeEventHandler(int obj) {
        GhostKillText.SetText(obj);
    }
    #endregion

    /// <summary>
    /// Resets all counters to "0", prepares the share tip and its button, and hides every buff
    /// object; called once from Awake.
    /// </summary>
    private void InitFinishPanel() {
        CoinNumText.SetText("0");
        JewelNumText.SetText("0");
        TotalScoreText.SetText("0");
        DistanceText.SetText("0");
        GhostKillText.SetText("0");
        ShareAwardTipsInit();
        InitShareState(Singleton<GameRunningInfo>.Instance.EnableShare);

        hideBuffObj();
        UILogic.m_pIns.HideItemProgress();
    }

    #region 第一局游戏结束后显示

    /// <summary>
    /// Entry point of settlement. Tutorial and PK runs only unlock the buttons and skip UpdateData,
    /// records and rewards.
    /// </summary>
    public void ShowNewRecord() {
        hideBuffObj();
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            couldExitFinishPanel = true;
            return;
        }
        if (Singleton<GameModeControl>.Instance.IsInPKMode()) {
            couldExitFinishPanel = true;
            return;
        }
        UpdateData();

        NewRecord.SetActive(false);
        theResultAnim.gameObject.SetActive(true);
        theResultAnim.Play();//控制是否出现新纪录的动画

        // Read after UpdateData, so a record set by laterSettlement in the same call is already in
        // this value.
        int score = GameRunningData.m_pIns.SingleStatisticsInfo.Score;
        text_highRecord.SetText("历史最高分" + score);
        pic_theResults.SetAtlas(ATLAS_TYPE.OTHER_ATLAS);
        pic_theResults.width = 196;
        pic_theResults.height = 56;
        pic_theResults.spriteName = "Text_Results";

        // A stored best of zero is shown as a first-time highest score and the rank panel gets the
        // player's score.
        if (score == 0)
        {
            text_highRecord.SetText("历史最高分" + 0);
            pic_theResults.SetAtlas(ATLAS_TYPE.TUTORIAL_ATLAS);
            pic_theResults.width = 196;
            pic_theResults.height = 88;
            pic_theResults.spriteName = "Text_The highest";

            RankPanelLogic.m_pIns.UpdatePlayerScore();
        }

        Singleton<CollectManager>.Instance.DistanceCollect();

        // In QinZi mode the record text becomes the goal's finish string and TotalScoreText the
        // goal result. HIGHERSCORE reads the statistics score here, while refresh uses totalScore.
        if (Singleton<GameModeControl>.Instance.IsInQinZiMode()) {
            nextPlayTimer = 0;
            int _showResult = 0;
            text_highRecord.SetText(QinZiConfig.GoalDescMap.GetValueByKey(QinZiLogic.m_pIns.ChildInfo.CurGoal).FinishStr);
            switch (QinZiLogic.m_pIns.ChildInfo.CurGoal) {
                case QinZiGameTarget.HIGHERSCORE:
                    _showResult = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
                    break;

                case QinZiGameTarget.MORECOINS:
                    _showResult = Singleton<GameRunningInfo>.Instance.TotalCoin;
                    break;

                case QinZiGameTarget.MOREFRUIT:
                    _showResult = Singleton<GameRunningInfo>.Instance.TotalFruit;
                    break;

                case QinZiGameTarget.MOREMONSTER:
                    _showResult = Singleton<GameRunningInfo>.Instance.TotalMonster;
                    break;

                case QinZiGameTarget.MORENUMBER:
                    _showResult = Singleton<GameRunningInfo>.Instance.TotalNumber;
                    break;
            }
            QinZiLogic.m_pIns.CurrentGameResult = _showResult;
            TotalScoreText.SetText(_showResult);
        }
    }
    #endregion

    #region 游戏结算
    /// <summary>
    /// Compares the run score with today's best and the all-time best, updates both where beaten,
    /// and saves the run's single statistics. Tutorial and QinZi runs skip all of it.
    /// </summary>
    protected void laterSettlement() {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable || Singleton<GameModeControl>.Instance.IsInQinZiMode()) {
            return;
        }
        //寻找最高分
        toDayScore = LocalInfoLogic.m_pIns.GetInt("TodayGameScore", 0);
        var __score = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
        var __hisRecord = GameRunningData.m_pIns.SingleStatisticsInfo.Score;
        // Ties count as today's best: with a stored 500 and a run of 500, toDayBestScore is true
        // and 500 is written again.
        if (__score >= toDayScore) {
            toDayBestScore = true;
            LocalInfoLogic.m_pIns.SetInt("TodayGameScore", __score);
        } else {
            toDayBestScore = false;
        }
        // The all-time record needs a strictly higher score: 500 against a record of 500 shows
        // "历史最高分500" without a new record.
        if (__score > __hisRecord && !Singleton<GameModeControl>.Instance.IsInQinZiMode()) {//既往记录
            GameRunningData.m_pIns.SingleStatisticsInfo.Score = __score;
            newHisRecord = true;

            text_highRecord.SetText("历史最高分" + __score);
            pic_theResults.SetAtlas(ATLAS_TYPE.TUTORIAL_ATLAS);
            pic_theResults.width = 196;
            pic_theResults.height = 88;
            pic_theResults.spriteName = "Text_The highest";

            RankPanelLogic.m_pIns.UpdatePlayerScore();
            RankLogic.m_pIns.BestRole = GameRunningData.m_pIns.CurHeroType;
        } else {
            if (__score <= __hisRecord && !Singleton<GameModeControl>.Instance.IsInQinZiMode()) {
                text_highRecord.SetText("历史最高分" + __hisRecord);
            }
        }
        GameRunningData.m_pIns.UpdateSingleStatisticsInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
    }
    #endregion

    #region 分享按钮以及回调处理 和 砖石奖励

    /// <summary>
    /// Created on first use through PopPackageLogic and bound to this panel with Init.
    /// </summary>
    private ShareSuccessAwardTip shareSuccessAwardTipObj {
        get {
            if (null == _shareSuccessAwardTipObj) {
                _shareSuccessAwardTipObj = PopPackageLogic.m_pIns.RegistTip<ShareSuccessAwardTip>("ShareSuccessAwardTip");
                _shareSuccessAwardTipObj.Init(this);
            }
            return _shareSuccessAwardTipObj;
        }
    }

    /// <summary>
    /// QinZi mode hides sharing entirely. Otherwise true shows the button and leaves the award tip
    /// as ShareAwardTipsInit set it; false hides both.
    /// </summary>
    public void InitShareState(bool state) {
        if (QinZiLogic.m_pIns != null && Singleton<GameModeControl>.Instance.IsInQinZiMode()) {
            SharaBtnObj.SetActive(false);
            ShareAwardTipObj.SetActive(false);
        } else {
            if (state) {
                SharaBtnObj.SetActive(true);
            } else {
                SharaBtnObj.SetActive(false);
                ShareAwardTipObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Passes the current hero, score, share code, QinZi flag and the two record flags set by
    /// laterSettlement to the high-score share panel.
    /// </summary>
    protected void shareHighScorePanelShow() {
        PopPackageLogic.m_pIns.HighScoreShareTipObj.ShareHighScorePanelShow(
            GameRunningData.m_pIns.CurHeroType,
            RoleRunLogic.m_pIns.CurStatisticsInfo.Score,
            Singleton<GameRunningInfo>.Instance.ShareCode,
            Singleton<GameModeControl>.Instance.IsInQinZiMode(),
            newHisRecord,
            toDayBestScore
            );
    }
    /// <summary>
    /// 获取当天分享奖励图标是否显示状态
    /// </summary>
    public void ShareAwardTipsInit() {
        // The lazy property creates the tip on first use; it starts hidden.
        shareSuccessAwardTipObj.Show(false);
        // A stored value of 0 means today's share award has not been taken yet, so the award tip
        // is shown.
        int TodayShareAward = LocalInfoLogic.m_pIns.GetInt("TodayShareAwardGet", 0);
        if (TodayShareAward == 0) {
            ShareAwardTipObj.SetActive(true);
        } else {
            ShareAwardTipObj.SetActive(false);
        }
    }
    /// <summary>
    /// 点击关闭分享奖励界面
    /// </summary>
    public void Invoke_CloseShareAwardPanel() {
        shareSuccessAwardTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    
    /// <summary>
    /// Hides every buff badge, animation holder and the score effect; called on init and before
    /// each settlement.
    /// </summary>
    void hideBuffObj() {
        CoinBuffObj.SetActive(false);
        ScoreBuffObj.SetActive(false);
        RoleMaxBuffObj.SetActive(false);
        ActivityAwardBuffObj.SetActive(false);
        VipAwardBuffObj.SetActive(false);
        AnimaObj1.SetActive(false);
        AnimaObj2.SetActive(false);
        ScoreEffectAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stored until UpdateData writes it into the run statistics and showTotalScore displays it.
    /// </summary>
    public void SetTotalScore(int _total) {
        totalScore = _total;
    }

    /// <summary>
    /// Slot order: _tSScore, _tProScoreBuff, _tLScore, _tMBScore, _tSuitBuff. Only their sum is
    /// used.
    /// </summary>
    public void SetEachScoreBuffValue(float _tSScore, float _tProScoreBuff, float _tLScore, float _tMBScore, float _tSuitBuff) {
        scoreBuffPreNumber[0] = _tSScore;
        scoreBuffPreNumber[1] = _tProScoreBuff;
        scoreBuffPreNumber[2] = _tLScore;
        scoreBuffPreNumber[3] = _tMBScore;
        scoreBuffPreNumber[4] = _tSuitBuff;
    }

    /// <summary>
    /// Slot order matches the score setter without the suit slot. The sum feeds the label and the
    /// coin multiplier.
    /// </summary>
    public void SetEachCoinBuffValue(float _tSCoin, float _tProCoinBuff, float _tLCoin, float _tMBCoin) {
        coinBuffPreNumber[0] = _tSCoin;
        coinBuffPreNumber[1] = _tProCoinBuff;
        coinBuffPreNumber[2] = _tLCoin;
        coinBuffPreNumber[3] = _tMBCoin;
    }

    /// <summary>
    /// Locks the buttons again; only setCouldExit, or ShowNewRecord in tutorial and PK runs,
    /// unlocks them.
    /// </summary>
    public void ShowSpecialEffect() {
        couldExitFinishPanel = false;
    }

    /// <summary>
    /// Records this game's grade, then starts the second QinZi game, or shows the final result once
    /// two games are done.
    /// </summary>
    public void Invoke_QinZiContinue() {
        MainPanelLogic.m_pIns.surplusNumberInit();
        SoundController.m_pIns.PlaySoundByName("Button");

        DisableSomeObj();

        QinZiLogic.m_pIns.RecordGrades();
        if (!QinZiLogic.m_pIns.QinZiHaveFinishTwoGame()) {
            QinZiLogic.m_pIns.StartSecondGame();
            UILogic.m_pIns.BringIn(PANEL_NAME.QINZI_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.FINISH_PANEL);
        } else {
            UILogic.m_pIns.BringIn(PANEL_NAME.QINZIRESULT_PANEL);
            QinZiLogic.m_pIns.GetFinallyResult();
        }
    }

    /// <summary>
    /// Sdk返回的分享结果
    /// </summary>
    public void OnSharedCallback(string _result) {
        // Any result starting with "SUCCESS" counts as a successful share and is reported to
        // CollectManager.
        if (_result.StartsWith("SUCCESS")) {
            Singleton<CollectManager>.Instance.CommonEvent(CollectType.ShareSuccess, null);
            // Only the first success while the stored flag is 0 grants 2 gems and sets the flag to
            // 1; later successes just close the share panel.
            if (LocalInfoLogic.m_pIns.GetInt("TodayShareAwardGet", 0) == 0) {
                shareSuccessAwardTipObj.Show(true);
                //关闭即时分享画面
                PopPackageLogic.m_pIns.HighScoreShareTipObj.Hide();
                //给予玩家砖石奖励。
                GameRunningData.m_pIns.UpdateGem(2);
                ShareAwardTipObj.SetActive(false);
                LocalInfoLogic.m_pIns.SetInt("TodayShareAwardGet", 1);
            } else {//关闭即时分享画面
                PopPackageLogic.m_pIns.HighScoreShareTipObj.Hide();
            }
        } else {
            // Failed or cancelled shares are only logged; no state changes.
            Debug.LogError("OnSharedCallback:直接分享失败");
        }
    }

    #endregion 直接分享

    #region  进入排行榜
    /// <summary>
    /// couldEnterRank mirrors the stored flag that Inovke_EnterRankYes sets to 1.
    /// </summary>
    private void Start()
    {
        if (LocalInfoLogic.m_pIns.GetInt("FirstEnterRankAsk1", 0) == 1)
        {
            couldEnterRank = true;
        }
    }

    /// <summary>
    /// Created on first use through PopPackageLogic and bound to this panel with Init.
    /// </summary>
    private RankAskTip rankAskTypObj
    {
        get
        {
            if (null == _rankAskTypObj)
            {
                _rankAskTypObj = PopPackageLogic.m_pIns.RegistTip<RankAskTip>("RankAskTip");
                _rankAskTypObj.Init(this);
            }
            return _rankAskTypObj;
        }
    }

    /// <summary>
    /// Hides the ask tip, stores the flag, and opens the rank panel with this panel passed in.
    /// </summary>
    public void Inovke_EnterRankYes()//进入排行榜――是
    {
        rankAskTypObj.Show(false);
        LocalInfoLogic.m_pIns.SetInt("FirstEnterRankAsk1", 1);
        UILogic.m_pIns.BringIn(PANEL_NAME.RANK_PANEL);
        RankPanelLogic.m_pIns.EnterRankPanel(this, true);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_EnterRankNo()//进入排行榜――否
    {
        rankAskTypObj.Show(false);
        // Declining while the rank is forced returns to the previous panel instead of staying
        // here.
        if (GameRunningData.m_pIns.ForceSeeRank) {
            UILogic.m_pIns.BringLastPanelIn();
        }
    }

    //进入排行榜
    public void Invoke_EnterRank()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        if (!couldExitFinishPanel)
        {
            return;
        }
        Inovke_EnterRankYes();
    }

    /// <summary>
    /// Lays out buttons for the mode. Rank mode shows the rank-list label instead of restart.
    /// Return is hidden when the rank is forced or in rank mode, and the rank button appears only
    /// in endless mode.
    /// </summary>
    private void init(bool _isInEndlessModel, bool _isInRankModel, bool _forceSeeLocalRank) {
        enterRankLstTxt.gameObject.SetActive(_isInRankModel);
        restartGameTxt.gameObject.SetActive(!_isInRankModel);
        if (_forceSeeLocalRank || _isInRankModel) {
            returnBtn.gameObject.SetActive(false);
        } else {
            returnBtn.gameObject.SetActive(true);
        }
        rankBtn.gameObject.SetActive(_isInEndlessModel);

        // Cleared first because init runs on every OnEnable, so handlers would otherwise pile up
        // on the button.
        invokeBtn.onClick.Clear();
        if (_isInRankModel) {
            // Handlers are bound by method name string, so renaming Invoke_RestartGame or the two
            // rank-list methods breaks the button without a compile error.
            invokeBtn.onClick.Add(new EventDelegate(this, Singleton<FunnyRankLogic>.Instance.IsFromFunnyRankPanel ? "Invoke_EnterFunnyRankLstPanel" : "Invoke_EnterRankLstPanel"));
        } else {
            invokeBtn.onClick.Add(new EventDelegate(this, "Invoke_RestartGame"));
        }
    }

    public void Invoke_EnterRankLstPanel() {
        curRankLogic.EnterRankLstPanel(PANEL_NAME.INIT_PANEL, true);
    }

    public void Invoke_EnterFunnyRankLstPanel() {
        curFunnuyRankLogic.EnterFunnyRankLstPanel(PANEL_NAME.INIT_PANEL, true);
    }

    #endregion MyRegion

    /// <summary>
    /// Binds the statistics labels first, then lays out the mode and share buttons, replays the
    /// buff tweens, and chooses what the kill counter shows.
    /// </summary>
    private void OnEnable() {
        bindCurStatisticsInfoShow(RoleRunLogic.m_pIns.CurStatisticsInfo, true);
        refreshQinZi(Singleton<GameModeControl>.Instance.IsInQinZiMode());
        init(Singleton<GameModeControl>.Instance.IsInEndlessMode(), Singleton<GameModeControl>.Instance.IsInRankMode(), GameRunningData.m_pIns.ForceSeeRank);
        onCouldUpgradeNumChangeHandler(Singleton<PowerupLogic>.Instance.CouldUpgradeItemNumbers);
        InitShareState(Singleton<GameRunningInfo>.Instance.EnableShare);

        playTween();
        // The default kill display is used unless the server clock ticks and the funny-rank
        // activity is running.
        if (false == Singleton<ServerTimeManager>.Instance.TickEnable || false == Singleton<FunnyRankLogic>.Instance.BInActivity) {
            GhostKillText.SetText(RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill);
            ghostKillIcon.SetSpriteDynamicMax(ATLAS_TYPE.MAIN_ATLAS, "Icon_Hen", 68);
            ghostKillDesc.SetText("踢飞怪物");
        } else {
            // The themed counter appears only in rank mode when the season's DestGameMode bitmask
            // includes RANK_MODE, e.g. a mask with both endless and rank bits passes.
            if (Singleton<GameModeControl>.Instance.IsInRankMode() && (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.DestGameMode & GAME_MODE_TYPE.RANK_MODE) == GAME_MODE_TYPE.RANK_MODE) {
                var info = Singleton<FunnyRankData>.Instance.GetFunyRankInfo(Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme);
                ghostKillIcon.SetSpriteDynamicMax(info.AtlasType, info.SpriteName, info.IconWidthInFinish);
                GhostKillText.SetText(Singleton<FunnyRankData>.Instance.RunningSumCount4FinishPanel);
                ghostKillDesc.SetText(info.FunnyRankTheme.GetDesc());
            } else {
                GhostKillText.SetText(RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill);
                ghostKillIcon.SetSpriteDynamicMax(ATLAS_TYPE.MAIN_ATLAS, "Icon_Hen", 68);
                ghostKillDesc.SetText("踢飞怪物");
            }
        }
    }


    /// <summary>
    /// Hides the effect objects so they replay from a hidden state on the next settlement, then
    /// unbinds the statistics handlers bound in OnEnable.
    /// </summary>
    private void OnDisable() {
        theResultAnim.gameObject.SetActive(false);
        ScoreEffectAnim.gameObject.SetActive(false);
        CoinEffectAnim.gameObject.SetActive(false);
        CandyEffectAnim.gameObject.SetActive(false);
        for (int i = 0; i < BuffAnim.Length; i++) {
            BuffAnim[i].gameObject.SetActive(false);
        }

        anim_1.gameObject.SetActive(false);
        anim_2.gameObject.SetActive(false);
        bindCurStatisticsInfoShow(RoleRunLogic.m_pIns.CurStatisticsInfo, false);
    }

    /// <summary>
    /// A count of zero hides the badge; any other value is shown as is.
    /// </summary>
    void onCouldUpgradeNumChangeHandler(int _num) {
        if (_num == 0) {
            couldUpgradeNumTxt.gameObject.SetActive(false);
        } else {
            couldUpgradeNumTxt.gameObject.SetActive(true);
            couldUpgradeNumTxt.SetText(_num);
        }
    }

    /// <summary>
    /// Sharing is blocked during the tutorial and until the exit delay ends.
    /// </summary>
    public void Invoke_Share() {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        if (!couldExitFinishPanel) {
            return;
        }
        shareHighScorePanelShow();
    }

    public void Invoke_Return() {
        UILogic.m_pIns.BringLastPanelIn();
    }

    /// <summary>
    /// Resets each buff object's scale and alpha tweens to their start and plays them forward, so
    /// every enable replays the entrance.
    /// </summary>
    private void playTween() {
        for (int i = 0; i < BuffObjLst.Count; i++) {
            var temp = BuffObjLst[i];
            var scaleTweener = temp.GetComponent<TweenScale>();
            var alphaTweener = temp.GetComponent<TweenAlpha>();
            scaleTweener.ResetToBeginning();
            alphaTweener.ResetToBeginning();
            scaleTweener.PlayForward();
            alphaTweener.PlayForward();
        }
    }
}
