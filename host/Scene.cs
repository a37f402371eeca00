using System;
using System.Collections.Generic;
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
    };

    // Scene scripts named here whose files are not in the build yet are left out.
    public static readonly string[] NamedRootScripts =
    {
        "UnLockCharacterWin",
        "PreWarAnswerPanelLogic",
    };

    // The scripts each panel prefab (UILogic.GetPanelPath) carries, by name: a script whose file is
    // not in the build yet is left out, so its panel stays blank. Every panel slides in with a
    // TweenPosition.
    public static readonly (PANEL_NAME panel, string[] scripts)[] PanelScripts =
    {
        (PANEL_NAME.INIT_PANEL, new[] { "InitPanelLogic" }),
        (PANEL_NAME.MAIN_PANEL, new[] { "MainPanelLogic" }),
        (PANEL_NAME.CHARACTER_PANEL, new[] { "CharacterPanelLogic", "CharacterBase" }),
        (PANEL_NAME.POWERUPS_PANEL, new[] { "PowerupsPanelLogic" }),
        (PANEL_NAME.UPGRADE_PANEL, new[] { "UpgradePanelLogic" }),
        (PANEL_NAME.ITEMBEGIN_PANEL, new[] { "ItemBeginPanelLogic" }),
        (PANEL_NAME.PAUSE_PANEL, new[] { "PausePanelLogic", "TweenScale" }),
        (PANEL_NAME.LEVELPAUSE_PANEL, new[] { "PausePanelLogic", "TweenScale" }),
        (PANEL_NAME.FINISH_PANEL, new[] { "FinishPanelLogic" }),
        (PANEL_NAME.OPTIONS_PANEL, new[] { "SettingPanelLogic" }),
        (PANEL_NAME.REGIST_PANEL, new[] { "RegistPanel" }),
        (PANEL_NAME.MAIL_PANEL, new string[0]),
        (PANEL_NAME.QUESTION_PANEL, new[] { "QuestionPanelLogic" }),
        (PANEL_NAME.RANK_PANEL, new[] { "RankPanelLogic" }),
        (PANEL_NAME.RANKLST_PANEL, new[] { "RankPanel", "RankViewManager" }),
        (PANEL_NAME.RANKDETAIL_PANEL, new[] { "RankDetailPanel" }),
        (PANEL_NAME.RANKUP_PANEL, new[] { "RankUpPanel" }),
        (PANEL_NAME.CURRANKRULE_PANEL, new[] { "CurRankRulePanelLogic", "RankRuleViewManager" }),
        (PANEL_NAME.FUNNYRANKLST_PANEL, new[] { "FunnyRankPanel" }),
        (PANEL_NAME.FUNNYRANKDETAIL_PANEL, new[] { "FunnyRankDetailPanel" }),
        (PANEL_NAME.CHOICELEVEL_PANEL, new[] { "LevelChoicePanelLogic" }),
        (PANEL_NAME.LEVELINFO_PANEL, new string[0]),
        (PANEL_NAME.OPENBOX_PANEL, new string[0]),
        (PANEL_NAME.PKENTERANCEPANEL, new[] { "PKEntrancePanelLogic" }),
        (PANEL_NAME.PKTREEVIEWPANEL, new[] { "PKTreeViewPanelLogic" }),
        (PANEL_NAME.PKCHAMPIONPANEL, new[] { "PKChampingPanel" }),
        (PANEL_NAME.QINZI_PANEL, new[] { "QinZiPanelLogic" }),
        (PANEL_NAME.QINZIRESULT_PANEL, new[] { "QinZiResultPanelLogic", "FireworkEffectBase" }),
        (PANEL_NAME.VIPSYSTEM_PANEL, new[] { "VipSystemPanelLogic", "VipStrategyView" }),
        (PANEL_NAME.LANTERNSHOPPANEL, new[] { "LanternShopPanelLogic" }),
        (PANEL_NAME.ACTIVITYCENTER_PANEL, new[] { "ActivityViewManager" }),
    };

    // The parent-child lottery over the result panel (UILogic.GetQZLotteryPanel).
    public static readonly string[] QZLotteryScripts = { "QZSlotManager" };

    // Tips (loaded from Tip/<name> as their script) that also carry the view of their offers.
    public static readonly (string path, string[] scripts)[] TipScripts =
    {
        ("Tip/BuyNewHeroTip", new[] { "UnlockNewRoleTip", "RoleStrategyView" }),
        ("Tip/BuyNewSuitTip", new[] { "BuyNewSuitTip", "SuitStrategyView" }),
        ("Tip/VipTip", new[] { "VipTip", "VipStrategyView" }),
    };

    public static void Build()
    {
        foreach ((PANEL_NAME panel, string[] scripts) in PanelScripts)
            Engine.RegisterPrefab(UILogic.GetPanelPath(panel), Scripts(scripts).Append(typeof(TweenPosition)).ToArray());
        Engine.RegisterPrefab(UILogic.QZLotteryPanelPath, Scripts(QZLotteryScripts).ToArray());
        foreach ((string path, string[] scripts) in TipScripts)
            Engine.RegisterPrefab(path, Scripts(scripts).ToArray());
        foreach (Type script in RootScripts)
            new GameObject(script.Name).AddComponent(script);
        foreach (Type script in Scripts(NamedRootScripts))
            new GameObject(script.Name).AddComponent(script);
    }

    // The game's and NGUI's scripts of these names that are in the build.
    static IEnumerable<Type> Scripts(string[] names) =>
        names.Select(n => typeof(UILogic).Assembly.GetType(n) ?? typeof(TweenPosition).Assembly.GetType(n)).Where(t => t != null);
}
