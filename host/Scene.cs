using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// What the Unity scene holds: a root object for each scene script the code reaches through its
/// static instance, and the scripts that untyped prefab paths carry.
/// </summary>
public static class Scene
{
    // Scene scripts, in the order the scene creates them.
    public static readonly Type[] RootScripts =
    {
        typeof(LocalInfoLogic),
        typeof(PGIOSManager),
        typeof(RolePropertyManager),
        typeof(ItemClassManager),
        typeof(BoxManager),
        typeof(MagicBoxManager),
        typeof(GameLogicNew.ItemLogic.LotteryManager),
        typeof(UILogic),
        typeof(GameRunningData),
        typeof(TimeLimitActivityColdDown),
        typeof(TimeLimitView),
        typeof(FunnyRankPanel),
        typeof(ActivityView),
        typeof(ActivityLogic),
        typeof(ServerControl),
        typeof(MailAwardIconTools),
        typeof(RecordPanelLogic),
        typeof(UIDialogShow),
        typeof(SettingPanelLogic),
        typeof(SoundController),
        typeof(SoundPlayerController),
        typeof(MusicController),
        typeof(AudioManager),
        typeof(UnLockCharacterWin),
        typeof(PreWarAnswerPanelLogic),
        typeof(QuestionManager),
        typeof(RankLogic),
        typeof(SummerTimeLimit),
        typeof(RoleModel),
        typeof(CharacterManager),
        typeof(SuitPreviewLogic),
        typeof(LevelTutorialManager),
        typeof(TutorialManager),
        typeof(QinZiLogic),
        typeof(PoolManager),
        typeof(SceneManager),
        typeof(SpeedManager),
        typeof(EffectFactory),
        typeof(PrefabInterface),
        typeof(SceneBuilder),
        typeof(MudTrpLogic),
        typeof(FlyControl),
        typeof(RoadSideMonsterManager),
        typeof(LevelStatistic),
        typeof(BossViewLogic),
        typeof(BossLogicManager),
        typeof(ChestMonsterLogicManager),
        typeof(NPCViewLogic),
        typeof(CameraController),
        typeof(CameraFocus),
        typeof(MainCameraAnimController),
        typeof(RoleControl),
        typeof(RoleRunLogic),
        typeof(RoleLogic),
        typeof(DeathControl),
        typeof(CountDownLogic),
        typeof(TouchScreenInput),
        typeof(SwitchRoleTextureLogic),
        typeof(PKTutorialDialogManager),
        typeof(DialogManager),
        typeof(SuitCharacterPanel),
        typeof(PopPackageLogic),
        typeof(PayManager),
        typeof(GameUIController),
    };

    // The scripts each panel prefab (UILogic.GetPanelPath) carries. Every panel slides in with a
    // TweenPosition.
    public static readonly (PANEL_NAME panel, Type[] scripts)[] PanelScripts =
    {
        (PANEL_NAME.INIT_PANEL, new[] { typeof(InitPanelLogic) }),
        (PANEL_NAME.MAIN_PANEL, new[] { typeof(MainPanelLogic) }),
        (PANEL_NAME.CHARACTER_PANEL, new[] { typeof(CharacterPanelLogic), typeof(CharacterBase) }),
        (PANEL_NAME.POWERUPS_PANEL, new[] { typeof(PowerupsPanelLogic) }),
        (PANEL_NAME.UPGRADE_PANEL, new[] { typeof(UpgradePanelLogic) }),
        (PANEL_NAME.ITEMBEGIN_PANEL, new[] { typeof(ItemBeginPanelLogic) }),
        (PANEL_NAME.PAUSE_PANEL, new[] { typeof(PausePanelLogic), typeof(TweenScale) }),
        (PANEL_NAME.LEVELPAUSE_PANEL, new[] { typeof(PausePanelLogic), typeof(TweenScale) }),
        (PANEL_NAME.FINISH_PANEL, new[] { typeof(FinishPanelLogic) }),
        (PANEL_NAME.OPTIONS_PANEL, new[] { typeof(SettingPanelLogic) }),
        (PANEL_NAME.REGIST_PANEL, new[] { typeof(RegistPanel) }),
        (PANEL_NAME.MAIL_PANEL, new Type[0]),
        (PANEL_NAME.QUESTION_PANEL, new[] { typeof(QuestionPanelLogic) }),
        (PANEL_NAME.RANK_PANEL, new[] { typeof(RankPanelLogic) }),
        (PANEL_NAME.RANKLST_PANEL, new[] { typeof(RankPanel), typeof(RankViewManager) }),
        (PANEL_NAME.RANKDETAIL_PANEL, new[] { typeof(RankDetailPanel) }),
        (PANEL_NAME.RANKUP_PANEL, new[] { typeof(RankUpPanel) }),
        (PANEL_NAME.CURRANKRULE_PANEL, new[] { typeof(CurRankRulePanelLogic), typeof(RankRuleViewManager) }),
        (PANEL_NAME.FUNNYRANKLST_PANEL, new[] { typeof(FunnyRankPanel) }),
        (PANEL_NAME.FUNNYRANKDETAIL_PANEL, new[] { typeof(FunnyRankDetailPanel) }),
        (PANEL_NAME.CHOICELEVEL_PANEL, new[] { typeof(LevelChoicePanelLogic) }),
        (PANEL_NAME.LEVELINFO_PANEL, new Type[0]),
        (PANEL_NAME.OPENBOX_PANEL, new Type[0]),
        (PANEL_NAME.PKENTERANCEPANEL, new[] { typeof(PKEntrancePanelLogic) }),
        (PANEL_NAME.PKTREEVIEWPANEL, new[] { typeof(PKTreeViewPanelLogic) }),
        (PANEL_NAME.PKCHAMPIONPANEL, new[] { typeof(PKChampingPanel) }),
        (PANEL_NAME.QINZI_PANEL, new[] { typeof(QinZiPanelLogic) }),
        (PANEL_NAME.QINZIRESULT_PANEL, new[] { typeof(QinZiResultPanelLogic), typeof(FireworkEffectBase) }),
        (PANEL_NAME.VIPSYSTEM_PANEL, new[] { typeof(VipSystemPanelLogic), typeof(VipStrategyView) }),
        (PANEL_NAME.LANTERNSHOPPANEL, new[] { typeof(LanternShopPanelLogic) }),
        (PANEL_NAME.ACTIVITYCENTER_PANEL, new[] { typeof(ActivityViewManager) }),
    };

    // The parent-child lottery over the result panel (UILogic.GetQZLotteryPanel).
    public static readonly Type[] QZLotteryScripts = { typeof(QZSlotManager) };

    // Tips (loaded from Tip/<name> as their script) that also carry the view of their offers.
    public static readonly (string path, Type[] scripts)[] TipScripts =
    {
        ("Tip/BuyNewHeroTip", new[] { typeof(UnlockNewRoleTip), typeof(RoleStrategyView) }),
        ("Tip/BuyNewSuitTip", new[] { typeof(BuyNewSuitTip), typeof(SuitStrategyView) }),
        ("Tip/VipTip", new[] { typeof(VipTip), typeof(VipStrategyView) }),
        ("Tip/RedeemGiftSuccessTip", new[] { typeof(RedeemGiftSuccessTip), typeof(GiftAwardLogic) }),
    };

    public static void Build()
    {
        foreach ((PANEL_NAME panel, Type[] scripts) in PanelScripts)
            Engine.RegisterPrefab(UILogic.GetPanelPath(panel), scripts.Append(typeof(TweenPosition)).ToArray());
        Engine.RegisterPrefab(UILogic.QZLotteryPanelPath, QZLotteryScripts);
        foreach ((string path, Type[] scripts) in TipScripts)
            Engine.RegisterPrefab(path, scripts);
        foreach (Type script in RootScripts)
            new GameObject(script.Name).AddComponent(script);
    }
}
