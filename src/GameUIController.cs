/*
 * Runs the life cycle of a play session through one static instance: it starts runs in each game
 * mode, pauses and resumes them, handles death and revive, submits the score once, and tears the
 * scene down, by calling many singleton managers in a fixed order. Pause state lives in one flag
 * whose setter also pauses the roadside and chest monster managers, and PauseGame adds the speed
 * manager on top of that. A level run goes Invoke_StartLevelGame, then _invoke_StartGame, which
 * calls RestartGame and leaves the run paused, and then RealStartGame, which unpauses it. A death
 * goes through EnterDeath to a delayed resurrect tip, then to Revive or RealDeath, and EndGame
 * clears the scene. While the controller is enabled it also listens to server-control events that
 * set feature switches and decide whether a required update blocks play, and that decision is kept
 * in local storage.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using GameLogicNew.ItemLogic;

public class GameUIController : MonoBehaviour
{
	private bool _PauseGame;
	/// <summary>
	/// The setter is private, so only this class can change the pause state.
	/// ChestMonsterLogicManager.m_pIns is used without a null check, so it must exist before any
	/// pause change. The roadside monster manager is optional.
	/// </summary>
	public bool m_PauseGame
	{
		get
		{
			return _PauseGame;
		}
		private set
		{
			if (RoadSideMonsterManager.m_pIns != null)
			{
				RoadSideMonsterManager.m_pIns.Pause(value);
			}
			_PauseGame = value;
			ChestMonsterLogicManager.m_pIns.PauseGame(value);
		}
	}
    public Transform DoorEffectRoot;
	/// <summary>
	/// Backing field for BeInTipShowing. It is true from a player death until the delayed
	/// ShowResurrectTip runs.
	/// </summary>
	private bool beInTipShowing;
	[HideInInspector]
	public bool haveShowResurrect;
    public bool IsTutorialRevive;
	[HideInInspector]
	public bool enableVideo;
	/// <summary>
	/// EnterDeath stores this in PK mode, and pkGameOverTip reads it back when it shows the PK
	/// game-over panel.
	/// </summary>
	public PKEND_TYPE CurPKGameEndType = PKEND_TYPE.PlayerDeath;
	/// <summary>
	/// Filled with the server's download URL on every successful server-control reply.
	/// </summary>
	public string url = string.Empty;
	private NewVersionTip _newVersionTipObj;
	private NewDeviceIDTip _newDeviceTipObj;
	/// <summary>
	/// Cached copy of the "AllowPlayGame" local key. It is loaded in Awake and written back through
	/// the allowPlayGame property.
	/// </summary>
	private bool _allowPlayGame;
	[HideInInspector]
	public bool OpenNewVersionTip;
	[HideInInspector]
	public string curPayChannel = string.Empty;
	/// <summary>
	/// Re-entry guard for Invoke_StartLevelGame. It is set on entry and cleared only at the end of
	/// delayStartGame.
	/// </summary>
	private bool clickStartState;
    public bool OpenAllLevel;

    /// <summary>
    /// Assigned in Awake, so other code can reach the controller only after this component has
    /// awoken.
    /// </summary>
    public static GameUIController m_pIns = null;
	private void Awake()
	{
		m_pIns = this;
        Screen.sleepTimeout = 0;
        // Only single touches are reported, so touch handling elsewhere sees one finger at a time.
        Input.multiTouchEnabled = false;
		// A missing key defaults to 1, which means allowed. A block written in an earlier session
		// stays in force until a server reply that needs no update sets the flag back to allowed.
		_allowPlayGame = LocalInfoLogic.m_pIns.GetInt("AllowPlayGame", 1) == 1;
	}
	
	// Update is called once per frame
	private void Update()
	{
        if (!m_PauseGame)
        {
            ComputeScore(false);
        }

        // The main panel is driven from here every frame, paused or not, but only once its
        // instance exists.
        if (MainPanelLogic.m_pIns != null)
        {
            MainPanelLogic.m_pIns.DriveUpdate();
        }
	}
	
	/// <summary>
	/// Sets the shared pause flag, which also reaches the monster managers, and then the speed
	/// manager. Every pause also starts an unused-asset unload.
	/// </summary>
	public void PauseGame(bool bPause)
	{
		m_PauseGame = bPause;
		SpeedManager.m_pIns.Pause(m_PauseGame);
		if (bPause)
		{
			Resources.UnloadUnusedAssets();
		}
	}
	
	/// <summary>
	/// Tears a run down: it clears the scene, NPC, pool and assets, restores the role and camera,
	/// and resets the bounce trick, level boss and chest monsters. It does not change the pause
	/// state.
	/// </summary>
	public void EndGame()
	{
		// Clearing this lets the next ComputeScore(true) submit again. Without it, later runs
		// would never submit.
		Singleton<GameRunningInfo>.Instance.IsScoreComputed = false;
		if (Singleton<ScenStartController>.Instance.CurSceneStartObj != null)
		{
			Singleton<ScenStartController>.Instance.CurSceneStartObj.gameObject.SetActive(false);
		}
		SceneBuilder.m_pIns.ClearAllRoads();
        Singleton<LevelNPCLogic>.Instance.Reset();
		PoolManager.Instance.Destroy();
		Resources.UnloadUnusedAssets();

		RoleControl.m_pIns.RestoreRadius();
		CameraFocus.m_pIns.RestoreBossLevelFocus();
		CameraFocus.m_pIns.RestoreFOV();

        Singleton<BounceTrickManager>.Instance.Reset();
        LevelBossManager.Instance.EndGame();
        ChestMonsterLogicManager.m_pIns.Reset();
        RestartLevelGame();
	}
	
	/// <summary>
	/// Puts the run components back to their initial state and leaves the game paused. Unlike
	/// RestartGame it does not rebuild roads or start the role.
	/// </summary>
	public void ResetGame()
	{
        CountDownLogic.m_pIns.Reset();
        GameRunningData.m_pIns.SuperReviveFlag = false;
        RoleRunLogic.m_pIns.SetEnableSorbCoin(false);
        FlyControl.m_pIns.Init();
        RoleControl.m_pIns.Reset();
        SpeedManager.m_pIns.Reset();
        // InitTips only forwards to MainPanelLogic.GameStart.
        InitTips();
        PauseGame(true);
        DeathControl.m_pIns.Reset();
        TouchScreenInput.m_pIns.Reset();
        AudioManager.m_pIns.SetPause(false);
        CameraFocus.m_pIns.ResetToInit();
        SwitchRoleTextureLogic.m_pIns.Reset();
		BossViewLogic.m_pIns.HideHP();

        if (MudTrpLogic.m_pIns != null)
        {
            MudTrpLogic.m_pIns.ResetMud();
        }
	}
	
    /// <summary>
    /// Rebuilds the world for a new run. It resets the camera, flight, role and speed, zeroes the
    /// panel's delta score, pauses the game, replaces the roads with only the first road, and
    /// starts the role with or without begin items. The run stays paused until RealStartGame.
    /// </summary>
    private void RestartGame(bool _useBeginItem = true)
    {	
        CameraFocus.m_pIns.Init();   
        FlyControl.m_pIns.Init();  
	#region 进入游戏时,主角的展现逻辑
        RoleControl.m_pIns.Reset();	
        SpeedManager.m_pIns.Reset();
        InitTips();
        MainPanelLogic.m_pIns.SumDeltaScore = 0;
        MainPanelLogic.m_pIns.InitItemBtn();
        PauseGame(true);

        // _invoke_StartGame reads SceneBuilder.FirstRoadType before it calls this method, so the
        // scene-start object is set up from the road type chosen before this rebuild.
        SceneBuilder.m_pIns.ClearAllRoads();
        SceneBuilder.m_pIns.CreateFirstRoad();
        DeathControl.m_pIns.Reset();
        // Marks touch input as started. ResetGame instead calls Reset on the same input object.
        TouchScreenInput.m_pIns.m_bStart = true;
        AudioManager.m_pIns.SetPause(false);

        RoleRunLogic.m_pIns.GameStart(_useBeginItem);
        RoadSideMonsterManager.m_pIns.Reset();

        // Only the per-run collection map is cleared here. The persistent map that
        // Invoke_StartLevelGame reads is left alone.
        GameRunningData.m_pIns.CollectionManager.RunningCollectionMap.Clear();
        RoleControl.m_pIns.ChangeRoleMoveBehavior(RoleMoveType.Foward);
        Singleton<RoadFollowPointManager>.Instance.Reset();
		ChestMonsterLogicManager.m_pIns.Reset ();
	#endregion
    }

    /// <summary>
    /// With begin items the role's real start runs first. The opening camera animation is skipped
    /// while the paper plane is active. RealStartGame passes false in level mode, so level runs
    /// never call GameRealStart from here.
    /// </summary>
    private void CameraSet(bool _useBeginItem)
    {
        if (_useBeginItem)
        {
            RoleRunLogic.m_pIns.GameRealStart(true);
        }

        if (!RoleRunLogic.m_pIns.IBPaperPlane)
        {
            CameraFocus.m_pIns.StartAnim_Begin();
        }
    }

	
	/// <summary>
	/// Full run start, shared by replay and by level starts. It sets up the role and scene-start
	/// object, clears coins on the role, calls RestartGame, chooses excluded chest monsters,
	/// applies start skills, sets the camera fly state and music, and prepares the boss. It ends
	/// with the game paused.
	/// </summary>
	public void _invoke_StartGame()
	{
		#region 镜头动画
		RoleControl.m_pIns.Init();
		Singleton<ScenStartController>.Instance.Init(SceneBuilder.m_pIns.FirstRoadType, RoleControl.m_pIns.InitSceneStart);
		// The run panel comes next: the theme's snow shows.
		ConditionController.m_pIns.RefreshSnowEff();
		Singleton<FunnyRankData>.Instance.InitGame();
		MainPanelLogic.m_pIns.PreInit();
		// Cleared at every start, so the camera treats the new run as not truly started yet.
		CameraFocus.GameStartTruly = false;


		// Any Coin components still under the role are handed back to the scene manager so they
		// can be reused. The loop runs from the last coin to the first.
		Coin[] coins = RoleControl.m_pIns.transform.GetComponentsInChildren<Coin>();
		for (int i = coins.Length - 1; i >= 0; i--)
		{
			SceneManager.m_pIns.RecycleGameObject(coins[i].gameObject);
		}
		// The hero's appear sound is skipped while the tutorial is active.
		if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
            RoleRunLogic.m_pIns.PlayHeroSound(HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetAppearSoundName());
		}

		RestartGame(true);

        // Builds the id list passed to ChestMonsterLogicManager.SomeInit. In level mode the ids
        // come from the level's road config. In other modes they come from the chest monster
        // config.
        List<int> excludeMonsterIdLst = new List<int>();
        if (Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            LevelRoadConfig _levelRoad = Singleton<LevelRoadConfigManager>.Instance.GetLevelRoadInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId, GameRunningData.CurLevelSeries);

            // For example, the string "3;;7;" splits into "3", "", "7" and "", and only 3 and 7
            // are added. An entry that is not a number makes int.Parse throw.
            string[] chestMonsterIds = _levelRoad.ChestMonsterStrs.Split(';');
            for (int i = 0; i < chestMonsterIds.Length; i++)
            {
                if (chestMonsterIds[i] == string.Empty || string.IsNullOrEmpty(chestMonsterIds[i]))
                {
                    continue;
                }

                excludeMonsterIdLst.Add(int.Parse(chestMonsterIds[i]));
            }
        }
        else
        {
            // Every configured chest monster whose FightMode is anything other than 1 is added.
            // For example, modes 0 and 2 are listed and mode 1 is not.
            foreach (KeyValuePair<int, ChestMonsterInfo> info in Singleton<ChestMonsterManager>.Instance.ChestMonsterConfig.ChestMonsterInfoMap)
            {
                if (info.Value.FightMode != 1)
                {
                    excludeMonsterIdLst.Add(info.Value.Id);
                }
            }
        }
        ChestMonsterLogicManager.m_pIns.SomeInit(excludeMonsterIdLst);

        RoleControl.m_pIns.PlayStartPaperAnim();
		// In endless or rank mode, the EndlessDash skill grants one IBPlane item at the start.
		if (RoleRunLogic.m_pIns.IsContainSkillType(SkillType.EndlessDash))
		{
            if (Singleton<GameModeControl>.Instance.IsInEndlessMode() || Singleton<GameModeControl>.Instance.IsInRankMode())
			{
                ItemClassManager.m_pIns.GetItem(ItemType.IBPlane, 1, false);
			}
		}
        if (RoleRunLogic.m_pIns.IsContainSkillType(SkillType.Shield))
        {
			RoleLogic.m_pIns.AddItem(ItemType.ICPShield);
        }
        // The fly state is true if the EndlessDash grant above applied. Outside level mode it is
        // also true when a plane is in stock and the begin-item panel marks it for use.
        bool flyState = false;

        if (RoleRunLogic.m_pIns.IsContainSkillType(SkillType.EndlessDash)
            && (Singleton<GameModeControl>.Instance.IsInEndlessMode() || Singleton<GameModeControl>.Instance.IsInRankMode()))
        {
            flyState = true;
        }
        else
        {
            if (!Singleton<GameModeControl>.Instance.IsInLevelMode() && ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBPlane) > 0 && ItemBeginPanelLogic.m_pIns != null && ItemBeginPanelLogic.m_pIns.IBPlaneInShop.UseThisItem)
            {
                flyState = true;
            }
        }
        CameraFocus.m_pIns.SetFlyState(flyState, Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        #region 开始背景音乐
        // PK runs and levels whose major goal is a boss play track 3 at volume 0.6. Every other
        // run plays track 2 at volume 0.35. Revive repeats the same choice, so the music after a
        // revive matches the start.
        LevelConfig curlevelConfig = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId); 
        if (Singleton<GameModeControl>.Instance.IsInPKMode()
            || (Singleton<GameModeControl>.Instance.IsInLevelMode() && curlevelConfig != null && ExLevelGoalType.IsBoss(curlevelConfig.MajorGoal)))
        {
            MusicController.m_pIns.PlayMusicByIndex(3);
            GameRunningData.m_pIns.UpdateMusicVolume(0.6f);
        }
        else
        {
            MusicController.m_pIns.PlayMusicByIndex(2);
            GameRunningData.m_pIns.UpdateMusicVolume(0.35f);
        }
        #endregion
        #endregion
        #region Boss的相关处理
        // The tutorial and PK mode only hide the boss icons. Level mode starts the boss only when
        // the level's major goal is a boss. Every other mode always starts it.
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            if (Singleton<GameModeControl>.Instance.IsInPKMode())
            {
                BossViewLogic.m_pIns.HideAllBossIcon();
            }
            else if (Singleton<GameModeControl>.Instance.IsInLevelMode())
            {
                // MajorGoal is read here without a null check, so in level mode outside the
                // tutorial the current level must have a LevelConfig.
                if (ExLevelGoalType.IsBoss(Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId).MajorGoal))
                {
                    BossLogicManager.m_pIns.Init();
                }
                else
                {
                    BossViewLogic.m_pIns.HideAllBossIcon();
                }
            }
            else
            {
                BossLogicManager.m_pIns.Init();
            }
        }
        else
        {
            BossViewLogic.m_pIns.HideAllBossIcon();
        }
        #endregion
	}
	
	/// <summary>
	/// Second half of a start, called after _invoke_StartGame. It sets up the camera, starts the
	/// countdown, unpauses, and resets the bounce trick counter.
	/// </summary>
	public void RealStartGame()
	{
        CameraSet(!Singleton<GameModeControl>.Instance.IsInLevelMode());
        CountDownLogic.m_pIns.Init();
        PauseGame(false);
        GameRunningData.m_pIns.ResetBounceTrick();
	}
	
	/// <summary>
	/// A replay runs the whole start sequence again.
	/// </summary>
	public void _invoke_ReplayGame()
	{
		_invoke_StartGame();
	}

    /// <summary>
    /// With false this does nothing. With true it submits at most once per run, guarded by
    /// IsScoreComputed, which EndGame resets. It updates the statistics, saves the collections, and
    /// then unlocks every hero linked to each role chip.
    /// </summary>
    public void ComputeScore(bool SubmitToRecord)
    {
        if (SubmitToRecord)
        {
            if (Singleton<GameRunningInfo>.Instance.IsScoreComputed)
            {
                return;
            }

            Singleton<GameRunningInfo>.Instance.IsScoreComputed = true;
			RoleRunLogic.m_pIns.UpdateCurStatisticsInfo();

            GameRunningData.m_pIns.CollectionManager.SumbitAndSave2Local();

            // Each StudyItemType name is turned back into its value, so every member of the enum
            // is checked for being a role chip.
            string[] chips = Enum.GetNames(typeof(StudyItemType));
            for (int i = 0; i < chips.Length; i++)
            {
                StudyItemType chip = ExMethod.Convert2EnumType<StudyItemType>(chips[i]);
                if (chip.IsRoleChip())
                {
                    IList<int> heroType = RolePropertyManager.m_pIns.GetHeroTypeByChipType(chip);
                    for (int j = 0; j < heroType.Count; j++)
                    {
                        GameRunningData.m_pIns.UnlockHeroByChips(chip, heroType[j]);
                    }
                }
            }
        }
    }
    #region 教程复活
    /// <summary>
    /// Revives at MaxReviveHP without the sparkle effect, then tells the tutorial that the hero
    /// died.
    /// </summary>
    public void TutorialRevive()
    {
        Revive(GameRunningData.m_pIns.MaxReviveHP, false);
        TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.HERO_DIE);       
    }

    private bool showTutorialRevive()
    {
        // The first call reads 0, bumps it to 1, shows dialog 3, plays the sound, stores 1 and
        // returns true. Later calls read 1, get 2 and return false without storing, so the dialog
        // appears only once per local storage.
        int times = LocalInfoLogic.m_pIns.GetInt("ReviveCount4Tutorial", 0);
        if (++times == 1)
        {
            PKTutorialDialogManager.m_pIns.TutorialDialogLogic(3);
            SoundPlayerController.m_pIns.PlaySoundByName("Mum_", "Full blood");
            LocalInfoLogic.m_pIns.SetInt("ReviveCount4Tutorial", times);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// True once the first tutorial revive dialog has been stored as shown.
    /// </summary>
    public bool IsTutorialReviveFinished
    {
        get { return LocalInfoLogic.m_pIns.GetInt("ReviveCount4Tutorial", 0) != 0; }
    }

    /// <summary>
    /// In tutorial stages LV_1 and LV_2 the hero is revived after 0.7 s, whatever the end type. In
    /// PK mode a player death shows the resurrect tip after 0.7 s and any other end type shows game
    /// over at once. In other modes only a player death does anything here, with the tip after 0.8
    /// s.
    /// </summary>
    public void EnterDeath(DEATH_TYPE inDeathType, PKEND_TYPE _pkEndType = PKEND_TYPE.PlayerDeath)
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1 || Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2))
        {
            Singleton<InvokeManager>.Instance.Invoke(0.7f, TutorialRevive);
        }
        else
        {
            if (Singleton<GameModeControl>.Instance.IsInPKMode())
            {
                NPCViewLogic.m_pIns.HideHP();
                CurPKGameEndType = _pkEndType;
                if (_pkEndType == PKEND_TYPE.PlayerDeath)
                {
                    // Stays true until the delayed ShowResurrectTip clears it.
                    BeInTipShowing = true;
                    Singleton<InvokeManager>.Instance.Invoke(0.7f, ShowResurrectTip);
                }
                else
                {
                    pkGameOverTip();
                }
            }
            else
            {
                if (_pkEndType == PKEND_TYPE.PlayerDeath)
                {
                    BeInTipShowing = true;
                    Singleton<InvokeManager>.Instance.Invoke(0.8f, ShowResurrectTip);
                }
            }
        }
    }

    public bool BeInTipShowing
    {
        get { return beInTipShowing; }
        private set { beInTipShowing = value; }
    }
    /// <summary>
    /// Clears the tip flag and pauses. It then shows either the one-time tutorial revive dialog or
    /// the real resurrect tip with a failure sound.
    /// </summary>
    public void ShowResurrectTip()
    {
        BeInTipShowing = false;

        PauseGame(true);

        if (!showTutorialRevive())
        {
            MainPanelLogic.m_pIns.ShowResurrectTipReal();
            if (!Singleton<GameModeControl>.Instance.IsInPKMode())
            {
                // The integer overload excludes the upper bound, so the clip is "Failure1" or
                // "Failure2".
                int randomNum = UnityEngine.Random.Range(1, 3);
                RoleRunLogic.m_pIns.PlayHeroSound("Failure" + randomNum);
            }
            else
            {
                SoundController.m_pIns.PlaySoundByName("PK_Lose");
            }
        }
    }

    /// <summary>
    /// Sets IsTutorialRevive and shows the resurrect tip. Unlike ShowResurrectTip it leaves
    /// BeInTipShowing and the tutorial revive counter untouched, and it plays the hero clip and the
    /// "Failure" sound together.
    /// </summary>
    public void ShowTutorialResurrectTip()
    {
        IsTutorialRevive = true;
        PauseGame(true);

        MainPanelLogic.m_pIns.ShowResurrectTipReal();
        int randomNum = UnityEngine.Random.Range(1, 3);
        RoleRunLogic.m_pIns.PlayHeroSound("Failure" + randomNum);
        SoundController.m_pIns.PlaySoundByName("Failure");
    }

    void pkGameOverTip()
    {
        // The end UI opens before the pause, and the panel then shows the end type that EnterDeath
        // just stored.
        UILogic.m_pIns.GameEndOpenUI();
        PauseGame(true);

        MainPanelLogic.m_pIns.ShowPKGameOver(CurPKGameEndType);
    }
    #endregion

    /// <summary>
    /// Opens the end UI and end panel, and updates the funny-rank info only when its condition
    /// matches. Pausing and score submission are not done here.
    /// </summary>
    public void RealDeath()
    {
        UILogic.m_pIns.GameEndOpenUI();
        UILogic.m_pIns.EndGameOpenPanel();

        if (Singleton<FunnyRankData>.Instance.IsConditionMatch())
        {
            Singleton<FunnyRankData>.Instance.UpdateFunnyRankInfo(true);
        }
    }
    

    /// <summary>
    /// 复活，根据以下三种情境调用复活方法，一处位置生成主角，主角对象为默认生成一个主角，
	/// 三种情境：
	/// 1、主界面点击任务复活
	/// 2、游戏中碰撞到障碍物后复活
	/// 3、跳水后空中复活 
    /// </summary>
    public void Revive(float _rate = 1.0f, bool _reviveSkill = false)
    {
        // The sparkle on the role follows the revive-skill flag.
        bool isPlaySparkle = _reviveSkill;
        if (Singleton<GameModeControl>.Instance.IsInPKMode())
        {
            PKProgressbar.m_pIns.UpdateRoleState(PKStatus.Revive);                                 
        }

        Singleton<LevelFinishLogic>.Instance.InitLevelInfo();

        // Each revive clears the super revive flag and turns coin absorbing off, the same as
        // ResetGame does.
        GameRunningData.m_pIns.SuperReviveFlag = false;
        RoleRunLogic.m_pIns.SetEnableSorbCoin(false);

        SoundController.m_pIns.PlaySoundByName("Revive");
        
        RoleControl.m_pIns.Revive(_rate, isPlaySparkle);
        SpeedManager.m_pIns.SetEnable(true);
        CameraFocus.m_pIns.Reset();
        AudioManager.m_pIns.SetPause(false);
        #region 复活时背景音乐
        LevelConfig curlevelConfig = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        if (Singleton<GameModeControl>.Instance.IsInPKMode()
            || (Singleton<GameModeControl>.Instance.IsInLevelMode() && curlevelConfig != null && ExLevelGoalType.IsBoss(curlevelConfig.MajorGoal)))
        {
            MusicController.m_pIns.PlayMusicByIndex(3);
            GameRunningData.m_pIns.UpdateMusicVolume(0.6f);
        }
        else
        {
            MusicController.m_pIns.PlayMusicByIndex(2);
            GameRunningData.m_pIns.UpdateMusicVolume(0.35f);
        }
        #endregion
        GameObject fx_revive = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_REVIVE, RoleControl.m_pIns.transform.position,
            RoleControl.m_pIns.transform.rotation, false);
        // The revive effect is destroyed 3 seconds after it is created.
        GameObject.Destroy(fx_revive, 3f);

        // Revive ends in the paused state with the countdown running. The speed manager is enabled
        // above, but it is paused again here.
        PauseGame(true);
        CountDownLogic.m_pIns.CountDownStart();
        // Speed is cut by REVIVE_REDUCE_SPEED only when it is above REVIVE_TEST_SPEED. The result
        // is not clamped, so it can drop below that threshold.
        if (SpeedManager.m_pIns.speed > SpeedManager.REVIVE_TEST_SPEED)
        {
            SpeedManager.m_pIns.ChangeSpeed(-SpeedManager.REVIVE_REDUCE_SPEED);
        }
        // Counted on every revive, tutorial revives included.
        RoleRunLogic.m_pIns.CurStatisticsInfo.ReviveCount++;
    }

    private void InitTips()
	{
		MainPanelLogic.m_pIns.GameStart();
	}
	
    /// <summary>
    /// 更新主界面奔跑距离和分数显示值，并获取分段提示距离
    /// </summary>
	public void UpdateGameNumberDisplay()
	{
		int distance = RoleRunLogic.m_pIns.CurStatisticsInfo.Length;
        // ProcDistanceTip returns -1 when no distance tip is due. Any other value is shown on the
        // panel with a sound.
        int tipDistance = RoleRunLogic.m_pIns.ProcDistanceTip(distance);
        if (tipDistance != -1)
        {
            MainPanelLogic.m_pIns.ShowDistanceTips(tipDistance);
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
	}

    #region 分享
    public void _invoke_ShareWEIXIN()
    {
        // Each share handler casts the pay info to PayThreeNet, so the cast throws if another pay
        // type is installed. It then records the click with the collect manager.
        PayThreeNet payThree = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
        payThree.ShareWeixin();
        Singleton<CollectManager>.Instance.ClickShareBtn();
    }

    //微信朋友圈分享
    public void _invoke_ShareWEIXIN_CIRCLE()
    {
        PayThreeNet payThree = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
        payThree.ShareWeixinCIRCLE();
        Singleton<CollectManager>.Instance.ClickShareBtn();
    }

    public void _invoke_ShareQZONE()
    {
        PayThreeNet payThree = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
        payThree.ShareQQZone();
        Singleton<CollectManager>.Instance.ClickShareBtn();
    }

    public void _invoke_ShareTENCENT_WEIBO()
    {
        PayThreeNet payThree = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
        payThree.ShareTencentWB();
        Singleton<CollectManager>.Instance.ClickShareBtn();
    }

    public void _invoke_ShareSINA()
    {
        PayThreeNet payThree = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
        payThree.ShareSina();

        Singleton<CollectManager>.Instance.ClickShareBtn();
    }
    #endregion

    #region 开关
    private void OnConnectionSuccess(string[] strs)
    {
    }

    private void OnConnectionFailed(string[] strs)
    {
    }

    /// <summary>
    /// Returns true only when the reply is present, the pay channel is PC_THREENET, and the local
    /// version code is lower than the server's. For example, local 12 against server 13 gives true,
    /// and 13 against 13 gives false.
    /// </summary>
    private bool checkVersion(ServerInfo info)
    {
        if (info != null && Singleton<ProjectDataManager>.Instance.PayChannel == PAY_CHANNEL.PC_THREENET)
        {
            int localVersion = Singleton<ProjectDataManager>.Instance.VersionCode;
            int serverVersion = info.versionCode;

            Debug.LogError("CheckVerionSuccess: local=" + localVersion + ", server=" + serverVersion);

            if (localVersion < serverVersion)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The panel is loaded by name on first access and the same instance is reused afterwards.
    /// </summary>
    private NewVersionTip newVersionTipObj
    {
        get
        {
            if (null == _newVersionTipObj)
            {
                _newVersionTipObj = PopPackageLogic.m_pIns.LoadTip<NewVersionTip>("HaveNewVersionPanel");
            }
            return _newVersionTipObj;
        }
    }

    public NewDeviceIDTip newDeviceTipObj
    {
        get
        {
            if (null == _newDeviceTipObj)
            {
                _newDeviceTipObj = PopPackageLogic.m_pIns.LoadTip<NewDeviceIDTip>("HaveNewDeviceIDPanel");
            }
            return _newDeviceTipObj;
        }
    }

    /// <summary>
    /// Every assignment is written straight to local storage as 1 or 0, so the decision outlives
    /// the session.
    /// </summary>
    bool allowPlayGame
    {
        get { return _allowPlayGame; }
        set
        {
            _allowPlayGame = value;
            LocalInfoLogic.m_pIns.SetInt("AllowPlayGame", _allowPlayGame ? 1 : 0);
        }
    }

    private void OnGetServerControlSuccess(ServerInfo info)
    {
        // The success path stores the flag as allowed; it is stored as blocked again below when an
        // update is required.
        allowPlayGame = true;
        OpenNewVersionTip = false;
        url = info.downloadURL;
        // An update is required only when the server sends the exact string "1" and the version
        // check passes.
        if (info.enableUpdate == "1" && checkVersion(info))
        {
            newVersionTipObj.Show();
            OpenNewVersionTip = true;
            Debug.LogError("Show newVersionTipObj");
            allowPlayGame = false;
        }
        Singleton<GameRunningInfo>.Instance.InitShareInfo(info.enableShare);
        Singleton<GameRunningInfo>.Instance.EnableMM = info.enableMM;
        Singleton<RoleGiftManager>.Instance.AllowEnterLevelWhenFull = info.allowEnterLevelWhenFull;
        Singleton<RoleGiftManager>.Instance.EnableGiftPop = info.allowPopGift;
        Singleton<RoleGiftManager>.Instance.EnableFingerGuid = info.allowFingerGuide;
        Singleton<RoleGiftManager>.Instance.AllowShowPayInPausePanel = info.allowShowPayInPausePanel;
        Singleton<RoleGiftManager>.Instance.AllowShowActivityCenter = info.allowShowActivityCenter;
        Singleton<RoleGiftManager>.Instance.EnableComplain = info.allowComplain;
        Singleton<EntityInfoManager>.Instance.EnableEntityExchangeShop = info.enableEntityExchangeShop;
        Singleton<RoleGiftManager>.Instance.AllowShowPKLottery = info.allowShowPKLottery;
        Singleton<RoleGiftManager>.Instance.PopStrategyLst = info.PopStrategyLst;
        if (info.allowShowActivityCenter)
        {
            InitPanelLogic.m_pIns.InitActivityCenter();
        }
        PayThreeNet payThree = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
        // int.Parse throws if the channel string is not a number. This is the last step, so every
        // flag above is already set when that happens.
        payThree.SetPayChannelID(int.Parse(info.pgPayChannel));
    }

	/// <summary>
	/// Turns off the features it names. Share info, pay-in-pause, activity center and the pop
	/// strategy keep their current values. If a stored flag still blocks play, the new-version
	/// panel is shown even though the server could not be reached.
	/// </summary>
	private void OnGetServerControlFailed()
	{
		Singleton<GameRunningInfo>.Instance.EnableMM = false;
		Singleton<RoleGiftManager>.Instance.AllowEnterLevelWhenFull = false;
        Singleton<RoleGiftManager>.Instance.EnableFingerGuid = false;
        Singleton<RoleGiftManager>.Instance.EnableGiftPop = false;
        Singleton<RoleGiftManager>.Instance.EnableComplain = false;
        Singleton<EntityInfoManager>.Instance.EnableEntityExchangeShop = false;
        Singleton<RoleGiftManager>.Instance.AllowShowPKLottery = false;

        OpenNewVersionTip = false;
        if (!allowPlayGame)
        {
            newVersionTipObj.Show();
            OpenNewVersionTip = true;
        }
	}

	/// <summary>
	/// Handlers are added here and removed in OnDisable, so a disabled controller receives no
	/// server events.
	/// </summary>
	private void OnEnable()
	{
		ServerControl.OnConnectionSuccess += OnConnectionSuccess;
		ServerControl.OnConnectionFailed += OnConnectionFailed;

		ServerControl.OnGetServerControlInfoSuccess += OnGetServerControlSuccess;
		ServerControl.OnGetServerControlInfoFailed += OnGetServerControlFailed;
	}

	private void OnDisable()
	{
		ServerControl.OnConnectionSuccess -= OnConnectionSuccess;
		ServerControl.OnConnectionFailed -= OnConnectionFailed;

        ServerControl.OnGetServerControlInfoSuccess -= OnGetServerControlSuccess;
        ServerControl.OnGetServerControlInfoFailed -= OnGetServerControlFailed;
    }

    #endregion

    /// <summary>
    /// Clears the three extra-use flags of the level statistics. EndGame calls this as its last
    /// step.
    /// </summary>
    public void RestartLevelGame()
    {
        LevelStatistic.m_pIns.UseExHP = false;
        LevelStatistic.m_pIns.UseExCoin = false;
        LevelStatistic.m_pIns.UseExScore = false;
    }

	public void Invoke_StartLevelGame()
	{
		//点击了关卡之后，要屏蔽关卡，防止因网络卡顿，导致再次进入
		if (!clickStartState)
		{
			clickStartState = true;
		}
		else 
		{
			return;
		}

        // The previous mode is saved before the switch to level mode.
        Singleton<GameModeControl>.Instance.LastGameMode = Singleton<GameModeControl>.Instance.CurGameMode;
        Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.LEVEL_MODE;
        Singleton<LanternLogic>.Instance.curRuningLanternNums = GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount;

        LevelConfig curLevelCfg = GameRunningData.m_pIns.LevelConfig;
        // An NPC goal sets up that level's NPC, and a boss goal marks LevelHaveBoss. Anything
        // else, including a missing config, restores the road count and clears the boss flag.
        if (curLevelCfg != null && ExLevelGoalType.IsNpc(curLevelCfg.MajorGoal))
        {
            LevelNPCConfig curLevelNpc = Singleton<LevelNPCConfigManager>.Instance.GetNPCInfoByLevel(curLevelCfg.LevelID);
            Singleton<LevelNPCLogic>.Instance.InitNPC(curLevelNpc);
        }
        else if (curLevelCfg != null && ExLevelGoalType.IsBoss(curLevelCfg.MajorGoal))
        {
            BossLogicManager.m_pIns.LevelHaveBoss = true;
        }
        else
        {
            PKRunningLogic.m_pIns.RestoreRoadNum2Change();
            BossLogicManager.m_pIns.LevelHaveBoss = false;
        }

        if (PKProgressbar.m_pIns != null)
        {
            PKProgressbar.m_pIns.NonePKInit();
        }
        SoundPlayerController.m_pIns.FadeSoundByType(string.Empty);

        // Level statistics take the current statistics object before RoleRunLogic.Reset runs.
        LevelStatistic.m_pIns.InitLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId, RoleRunLogic.m_pIns.CurStatisticsInfo);
        RoleRunLogic.m_pIns.Reset();
        GameRunningData.m_pIns.ResetBounceTrick();
        PoolManager.Instance.Destroy();

        EffectFactory.m_pInstance.Preload();

        LevelBossManager.Instance.Reset();
        LevelBossManager.Instance.PreLoad();

        LevelRoadConfig _levelRoad = Singleton<LevelRoadConfigManager>.Instance.GetLevelRoadInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId, GameRunningData.CurLevelSeries);
        // Obstacles and bend roads are preloaded for every road id in the level's road list. The
        // road config must exist, because it is used without a null check.
        for (int i = 0; i < _levelRoad.RoadIdLst.Count; i++)
        {
            RoadInfo curRoadInfo = RoadInfoManager.GetSingleton().GetRoadInfo((RoadID)_levelRoad.RoadIdLst[i]);
            SceneManager.m_pIns.PreloadObstacle(curRoadInfo);
            SceneManager.m_pIns.PreloadBendRoad(curRoadInfo);
        }

        // The full start runs after preloading, so the first road is built from assets that are
        // already loaded.
        _invoke_StartGame();

        // GC.Collect runs right after the unload starts, and the coroutine waits for the unload to
        // finish before it shows any UI.
        AsyncOperation _op = Resources.UnloadUnusedAssets();
        GC.Collect();

        StartCoroutine(delayStartGame(_op));
	}

    /// <summary>
    /// Waits frame by frame until the unload finishes, then resets the camera, shows the main panel
    /// with the level pause panel pushed, hides characters, and unregisters the level info panel.
    /// Only the last step here releases the start guard, so if this coroutine never finishes, later
    /// level starts are refused.
    /// </summary>
    IEnumerator delayStartGame(AsyncOperation _op)
    {
        while (!_op.isDone)
        {
            yield return null;
        }
        CameraController.m_pIns.CharacterPanelRoleResetCamera();

        UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.LEVELPAUSE_PANEL);

        CharacterManager.m_pIns.HideAll();

        MainPanelLogic.m_pIns.InitShow();

        SoundController.m_pIns.PlaySoundByName("Button");

        UILogic.m_pIns.UnRegistPanel(PANEL_NAME.LEVELINFO_PANEL);

        clickStartState = false;

    }

}
