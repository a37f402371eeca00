using System;
using System.Collections;
using System.Reflection;
using System.Linq;
using GameLogicNew.RoleLogicNew;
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
        // Carries the level tutorials on children: Level1/2/5Tutorial and the story of level 1
        // (LevelStoryTutorial), which opens the new player's tutorial.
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
        typeof(ConditionController),
        typeof(Shadow),
        typeof(BaoZhenManager),
        typeof(UILogic).Assembly.GetType("WeaponManager"),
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
        (PANEL_NAME.MAIL_PANEL, new[] { typeof(MailPanelLogic) }),
        (PANEL_NAME.QUESTION_PANEL, new[] { typeof(QuestionPanelLogic) }),
        (PANEL_NAME.RANK_PANEL, new[] { typeof(RankPanelLogic) }),
        (PANEL_NAME.RANKLST_PANEL, new[] { typeof(RankPanel), typeof(RankViewManager) }),
        (PANEL_NAME.RANKDETAIL_PANEL, new[] { typeof(RankDetailPanel) }),
        (PANEL_NAME.RANKUP_PANEL, new[] { typeof(RankUpPanel) }),
        (PANEL_NAME.CURRANKRULE_PANEL, new[] { typeof(CurRankRulePanelLogic), typeof(RankRuleViewManager) }),
        (PANEL_NAME.FUNNYRANKLST_PANEL, new[] { typeof(FunnyRankViewManager), typeof(FunnyRankPanel) }),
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
        (PANEL_NAME.ENTITYSHOP_PANEL, new[] { typeof(EntityShopPanelLogic) }),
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
        ("Tip/NeedMoreCoinCandyTip", new[] { typeof(NeedMoreCoinCandyTip), typeof(NeedMoreCoinItemStrategy) }),
        ("Tip/SummerPackageTip", new[] { typeof(SummerPackageTip), typeof(SummerItemStrategy) }),
        ("Tip/CheckPayBoxTip", new[] { typeof(CheckPayBoxTip), typeof(CheckPayBoxItemStrategy) }),
    };

    // Tips with no text of their own (the network tip, the gift packs): a blank backdrop shows on the
    // screen which one is open.
    public static readonly (string path, Type script)[] BackdropTips =
    {
        ("Tip/RequestFailTip", typeof(RequestFailTip)),
        ("Tip/FailurePayTip", typeof(FailurePayTip)),
        ("Tip/SpecialOffer_Package", typeof(SpecialOfferPackageTip)),
        ("Tip/GoddesPackageTip", typeof(GoddesPackageTip)),
        ("Tip/MrRightPackageTip", typeof(MrRightPackageTip)),
        ("Tip/IronFacePackageTip", typeof(IronFacePackageTip)),
        ("Tip/PandaPackageTip", typeof(PandaPackageTip)),
        ("Tip/FreePackageTip", typeof(FreePackageTip)),
        ("Tip/OverValuePackageTip", typeof(OverValuePackageTip)),
        ("Tip/AllHeroPackageTip", typeof(AllHeroPackageTip)),
        ("Tip/AllHeroPackageSuccessTip", typeof(AllHeroPackageSuccessTip)),
        ("Tip/DisMonthPackageTip", typeof(DisMonthPackageTip)),
    };

    // Tips whose full-screen collider takes every tap on what lies under them (the update notice has no
    // close).
    public static readonly Type[] ScreenCovers = { typeof(NewVersionTip) };

    // Scene-root windows and what shows each: the game reaches them through their static instance, so
    // they stay scene roots, but their parts are on screen only while that object is (the options panel
    // holds the record, the hero panel the tried suit, the summer pack's button its countdown, the
    // iron-face pack's tip its packs left).
    public static readonly (Type window, Func<Component, GameObject> shownBy)[] Windows =
    {
        (typeof(RecordPanelLogic), w => Panel(PANEL_NAME.OPTIONS_PANEL)),
        (typeof(SuitPreviewLogic), w => Panel(PANEL_NAME.CHARACTER_PANEL)),
        (typeof(UnLockCharacterWin), w => (GameObject)Field(w, "winRoot")),
        (typeof(PreWarAnswerPanelLogic), w => (GameObject)Field(w, "panelRoot")),
        (typeof(SummerTimeLimit), w => CharacterPanelLogic.m_pIns == null ? null : (GameObject)Field(CharacterPanelLogic.m_pIns, "summerPackageObj")),
        (typeof(TimeLimitActivityColdDown), w => ((Component)Field(PopPackageLogic.m_pIns, "_newYearPackageTipObj"))?.gameObject),
        (typeof(TimeLimitView), w => Panel(PANEL_NAME.INIT_PANEL)),
        (typeof(LevelStatistic), w => Panel(PANEL_NAME.MAIN_PANEL)),
        (typeof(CountDownLogic), w => Panel(PANEL_NAME.MAIN_PANEL)),
        (typeof(NPCViewLogic), w => Panel(PANEL_NAME.MAIN_PANEL)),
    };

    static GameObject Panel(PANEL_NAME panel) =>
        UILogic.m_pIns.PanelRootTrans.Find(System.IO.Path.GetFileName(UILogic.GetPanelPath(panel)))?.gameObject;

    // Whether the object is on screen as far as the scene-root windows go.
    public static bool OnScreen(GameObject o)
    {
        foreach ((Type window, Func<Component, GameObject> shownBy) in Windows)
        {
            Component w = o.transform.root.GetComponent(window);
            if (w != null)
            {
                GameObject by = shownBy(w);
                return by != null && by.activeInHierarchy;
            }
        }
        return true;
    }

    // Arrays and lists of a scene script that the scene fills, with their length (elements are blank
    // children carrying the element's type).
    public static readonly (Type type, string field, int count)[] Arrays =
    {
        (typeof(CharacterPanelLogic), "vipTipArr", 4),
        (typeof(ItemInShopBase), "CurrencyIconLst", 2),
        (typeof(ItemInShopBase), "CurrencyValueLst", 2),
        (typeof(PKTreeViewPanelLogic), "PlayerInfo", PKLogic.FIRST_TURN),
        (typeof(PKTreeViewPanelLogic), "NPCInfo", PKLogic.FIRST_TURN),
        (typeof(PKTreeViewPanelLogic), "ChampionAwardIcon", 2),
        (typeof(PKTreeViewPanelLogic), "ChampionAwardTxt", 2),
        (typeof(ConditionController), "SeaEffect", 2),
        (typeof(WaterBuild), "m_GridObjSerilizationArray", 18),
        (typeof(VipSystemPanelLogic), "VipEverydayGetNums", 3),
        (typeof(VipSystemPanelLogic), "VIpEffect_Objs", 4),
        (typeof(VipSystemPanelLogic), "VIpAward_Objs", 4),
        (typeof(VipDailyGetAwardTip), "DailyGetAwardNums_Text", 3),
        (typeof(QuestionPanelLogic), "QuestionThreeState", 3),
        (typeof(QuestionPanelLogic), "AnswerTwoState", 2),
        (typeof(QuestionPanelLogic), "OptionsObj", 4),
        (typeof(QuestionPanelLogic), "FourRight", 4),
        (typeof(QuestionPanelLogic), "FourWrong", 4),
        (typeof(QuestionPanelLogic), "RightNumberObj", 5),
        (typeof(QuestionPanelLogic), "GetAwardTxt", 1),
        (typeof(UnlockSuccessTip), "unlockRoleIconArr", 8),
        (typeof(HeroSuitManager), "motherRunWeaponPos", 2),
        (typeof(HeroSuitManager), "motherAttackWeaponPos", 2),
        (typeof(PowerupsPanelLogic), "itemInShopLst", 9),
        (typeof(PowerupsPanelLogic), "OptionItems", 4),
        (typeof(PowerupsPanelLogic), "OptionCards", 4),
        (typeof(PowerupsPanelLogic), "OptionNamesLabel", 4),
        (typeof(PowerupsPanelLogic), "OptionNamesPic", 4),
        (typeof(PowerupsPanelLogic), "ShowFirstDoubleObj", 4),
        (typeof(PowerupsPanelLogic), "HaveBuyFirstDoubleObj", 4),
        (typeof(PowerupsPanelLogic), "FirstBuyGemDoubleAd", 1),
        (typeof(PowerupsPanelLogic), "ExchangeBtns", 4),
        (typeof(PowerupsPanelLogic), "CandyRMBNumber", 4),
        (typeof(GiftAwardLogic), "AwardIcons", 3),
        (typeof(GiftAwardLogic), "AwardNums", 3),
        (typeof(EntityShopPanelLogic), "PrizeTxts", 3),
    };

    // Clips of the game's art that scripts wait on or whose events call them: name, length, looping,
    // and the messages its events send to the object playing it.
    public static readonly (string name, float length, bool loops, (float time, string message)[] events)[] Clips =
    {
        // The menu's logo intro: the tiger and the tomatoes jump in (IniAnimLogic on the logo), then
        // the logo rolls and they idle.
        ("LogoInitAnim", 2f, false, new[] { (0.5f, "Invoke_Tiger"), (1f, "Invoke_Tomatoes") }),
        ("LogoInitAnim_ROLL", 2f, true, new (float, string)[0]),
        ("InitTigerAnim", 1f, false, new (float, string)[0]),
        ("InitTigerAnim1", 1f, true, new (float, string)[0]),
        ("InitTomatoesAnim", 1f, false, new (float, string)[0]),
        ("InitTomatoesAnim1", 1f, true, new (float, string)[0]),
        // A finger hint taps once a loop (FingerAnimEvent on the finger).
        ("FingerAnim", 1f, true, new[] { (0.4f, "_event_fingerhit_start") }),
        // The seesaw rocks and the totem rises (Anim1 or Anim2 on the holder); a road flower opens as the
        // hero nears (RoadFllower's OpenAnim).
        ("Anim1", 1f, true, new (float, string)[0]),
        ("Anim2", 1f, true, new (float, string)[0]),
        ("OpenAnim", 1f, false, new (float, string)[0]),
    };

    // The dialogue file (CSV/<name>) each level tutorial reads; Level1Tutorial keeps its own default.
    static readonly (Type tutorial, string file)[] TutorialFiles =
    {
        (typeof(LevelStoryTutorial), "TutorialStory"), (typeof(Level2Tutorial), "TutorialLv2"),
        (typeof(Level3Tutorial), "TutorialLv3"), (typeof(Level5Tutorial), "TutorialLv5"),
    };

    // Scene objects no script reaches: the sky dome and the lightning follow the hero.
    public static readonly Type[] SceneLookScripts = { typeof(SkyDoom), typeof(LightingBuild) };

    // Road obstacles (Prefabs/Obstacle/<type>, as CSV/RoadInfo names them) and the script each kind
    // carries; kinds not listed are plain boxes. The obstacle's own object is its ThisRoot and
    // carries the box and RoadHelpCollider that SceneManager sets (its SelfCollider, HelpCollider).
    public static readonly (string type, Type script)[] ObstacleScripts =
    {
        ("ObstacleStillBarrel", typeof(ObstacleFlowerBed)),
        ("ObstacleStillClothesHanger", typeof(ObstacleFlowerBed)),
        ("ObstacleStillFlowerBed", typeof(ObstacleFlowerBed)),
        ("ObstacleStillLifePreserverRing", typeof(ObstacleFlowerBed)),
        ("ObstacleStillOil", typeof(ObstacleFlowerBed)),
        ("ObstacleStillPlate", typeof(ObstacleFlowerBed)),
        ("RoadLamp", typeof(ObstacleFlowerBed)),
        ("ObstacleStillCar", typeof(ObstacleStillCar)),
        ("ObstacleStillSkim", typeof(ObstacleStaticSpilingShort)),
        ("StaticSpilingLong", typeof(ObstacleStaticSpilingLong)),
        ("DeckChair", typeof(ObstacleDeckChair)),
        ("IndicatorBoard", typeof(ObstacleIndicatorBoard)),
        ("ObstableBridge", typeof(ObstacleBridge)),
        ("MovingObj", typeof(ObstacleMoveObj)),
        ("MovingCar", typeof(ObstacleMovingCar)),
        ("MovingEel", typeof(ObstacleMovingEel)),
        ("SpilingShort", typeof(ObstacleSpilingShort)),
        ("SpilingLong", typeof(ObstacleSpilingLong)),
        ("QiaoqiaobanObstacle", typeof(ObstacleQiaoqiaoban)),
        ("ObstableTute", typeof(ObstacleTuteng)),
    };

    // The slots of the plush holders (local positions): the seesaw's two ends on its board, the
    // totem's four stacked pieces.
    public static readonly (Type holder, string slot, Vector3 pos)[] PlushSlots =
    {
        (typeof(ObstacleQiaoqiaoban), "leftRoot", new Vector3(0, 1.4f, -1f)),
        (typeof(ObstacleQiaoqiaoban), "rightRoot", new Vector3(0, 1.4f, 1f)),
        (typeof(ObstacleTuteng), "underRoot", new Vector3(0, 0.4f, 0)),
        (typeof(ObstacleTuteng), "downRoot", new Vector3(0, 1.1f, 0)),
        (typeof(ObstacleTuteng), "upRoot", new Vector3(0, 1.8f, 0)),
        (typeof(ObstacleTuteng), "upperRoot", new Vector3(0, 2.5f, 0)),
    };

    // The plush pieces (BaoZhenManager loads Prefabs/BaoZhen/<BaoZhenType>): a small box, scaled up by
    // the holder's slot.
    public static readonly (BaoZhenType type, Type script)[] PlushScripts =
    {
        (BaoZhenType.BaiduBear, typeof(BaiduPear)),
        (BaoZhenType.Candy, typeof(Candy)),
        (BaoZhenType.HelloKitty, typeof(HelloKitty)),
        (BaoZhenType.Panda, typeof(Panda)),
    };
    public const float PLUSH_BOX = 0.12f;

    // The hero's thrown weapon (WeaponManager's PrefabLst, by WeaponType): heavy enough to fly at a
    // few times the run's speed, without gravity.
    public const float WEAPON_MASS = 20f;

    // A begin item's frame is a button and its count sits on a badge, hidden while none are left.
    static void ItemBeginPanel(GameObject g)
    {
        g.AddComponent<ItemBeginPanelLogic>();
        g.AddComponent<TweenPosition>();
        foreach (BeginItemInShop row in g.GetComponentsInChildren<BeginItemInShop>(true))
        {
            ((UISprite)Field(row, "bgSprite")).gameObject.AddComponent<UIButton>();
            row.SurplusNumber.transform.SetParent(((GameObject)Child(row, "Badge", typeof(GameObject))).transform, false);
        }
    }

    // The shop: each tab scrolls and each tab card is a button; the power-up rows sell the items of
    // PowerupLogic in its order; the second pay box sells gems; the packs lay out their prices.
    static void PowerupsPanel(GameObject g)
    {
        PowerupsPanelLogic shop = g.AddComponent<PowerupsPanelLogic>();
        g.AddComponent<TweenPosition>();
        foreach (GameObject tab in shop.OptionItems)
            tab.AddComponent<UIScrollView>().verticalScrollBar = (UIProgressBar)Child(tab.transform, "ScrollBar", typeof(UIProgressBar));
        foreach (UISprite card in shop.OptionCards)
            card.gameObject.AddComponent<UIButton>();
        var rows = (System.Collections.Generic.List<UpgradeItemInShop>)Field(shop, "itemInShopLst");
        int row = 0;
        foreach (int item in Singleton<PowerupLogic>.Instance.ItemInfoMap.Keys)
            rows[row++].CurItemType = item;
        typeof(PayBoxView).GetField("currencyType", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Field(shop, "gemPayBoxView"), ChipType.Gem);
        // The price layouts of the gem packs and the hero packs.
        for (int i = 0; i < shop.CandyRMBNumber.Length; i++)
            Child(g.transform, "CandyItem" + i, typeof(PowerupsItemStrategy));
        foreach (string pack in new[] { "IronFacePackageObj", "GoddesPackageObj", "MrRightPackageObj" })
            ((GameObject)Field(shop, pack)).AddComponent<PackageItemStrategy>();
    }

    static object Field(object o, string name) =>
        o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);

    // A hero's model (Prefabs/Hero/<HERO NAME>, named in capitals as the run and the menus load it).
    // The panda's suits also retexture its bamboo.
    public static readonly Type[] HeroScripts = { typeof(RoleAnimEvent), typeof(RoleTexture), typeof(HeroSuitManager), typeof(Hero), typeof(ExpressionLogic) };
    public static readonly Type[] PandaScripts = HeroScripts.Select(t => t == typeof(HeroSuitManager) ? typeof(PandaSuitManager) : t).ToArray();

    // The PK rival: an NPC runner in an outfit.
    public static readonly Type[] RivalScripts = { typeof(NPCRoleAnimEvent), typeof(HeroSuitManager), typeof(RoleTexture), typeof(BoxCollider), typeof(PKControl) };

    public static void Build()
    {
        Engine.SceneData = Lay;
        foreach (var c in Clips)
            Engine.RegisterClip(clips[c.name] = new AnimationClip
            {
                name = c.name, length = c.length, wrapMode = c.loops ? WrapMode.Loop : WrapMode.Once,
                events = c.events.Select(e => new AnimationEvent { time = e.time, functionName = e.message }).ToArray(),
            });
        Engine.RegisterPrefab("Prefabs/Dialog/Dialog", g =>
        {
            g.AddComponent<TweenPosition>();
            g.AddComponent<UISprite>();
            Child(g.transform, "Content", typeof(UILabel));
            Child(g.transform, "Mask", typeof(UIButton));
            Child(g.transform, "RoleIcon", typeof(UISprite));
        });
        for (int hero = HeroType.BHSon; hero <= HeroType.Panada; hero++)
            Engine.RegisterPrefab("Prefabs/Hero/" + HeroType.GetNameByType(hero).ToUpper(), hero == HeroType.Panada ? PandaScripts : HeroScripts);
        Engine.RegisterPrefab(PKRunningLogic.RIVAL_PATH, g =>
        {
            foreach (Type script in RivalScripts)
                g.AddComponent(script);
            g.GetComponent<HeroSuitManager>().RoleType = HeroType.BHSon;
        });
        foreach ((PANEL_NAME panel, Type[] scripts) in PanelScripts)
            Engine.RegisterPrefab(UILogic.GetPanelPath(panel), scripts.Append(typeof(TweenPosition)).ToArray());
        // The menu: once it has slid in, its tween calls PlayIconAnim, whose logo carries IniAnimLogic; the
        // tutorial's finger and the finger root over the boxes (FingerRootManager, hidden until shown) tap.
        Engine.RegisterPrefab(UILogic.GetPanelPath(PANEL_NAME.INIT_PANEL), g =>
        {
            InitPanelLogic menu = g.AddComponent<InitPanelLogic>();
            g.AddComponent<TweenPosition>().onFinished.Add(new EventDelegate(menu, "PlayIconAnim"));
            menu.startAnim.gameObject.AddComponent<IniAnimLogic>();
            Finger(menu.Finger);
            g.AddComponent<FingerRootManager>();
            Finger(g.transform.Find("fingerRootAnim").gameObject).SetActive(false);
        });
        // The shop and the begin-item panel.
        Engine.RegisterPrefab(UILogic.GetPanelPath(PANEL_NAME.POWERUPS_PANEL), PowerupsPanel);
        Engine.RegisterPrefab(UILogic.GetPanelPath(PANEL_NAME.ITEMBEGIN_PANEL), ItemBeginPanel);
        Engine.RegisterPrefab(UILogic.QZLotteryPanelPath, QZLotteryScripts);
        foreach ((string path, Type[] scripts) in TipScripts)
            Engine.RegisterPrefab(path, scripts);
        foreach ((string path, Type script) in BackdropTips)
            Engine.RegisterPrefab(path, script, typeof(UISprite));
        foreach ((string type, Type script) in ObstacleScripts)
            Engine.RegisterPrefab(SceneManager.GetObstaclePath(type), g => Obstacle(g, script));
        foreach ((BaoZhenType type, Type script) in PlushScripts)
            Engine.RegisterPrefab("Prefabs/BaoZhen/" + type, g =>
            {
                g.AddComponent<BoxCollider>().size = Vector3.one * PLUSH_BOX;
                BaoZhen plush = (BaoZhen)Obstacle(g, script);
                plush.BZType = type;
            });
        foreach (WeaponType type in Enum.GetValues(typeof(WeaponType)))
            Engine.RegisterPrefab("Prefabs/Weapon/" + type, g =>
            {
                g.AddComponent<Weapon>().WeaponType = type;
                g.GetComponent<BoxCollider>().size = Vector3.one * 0.5f;
                g.GetComponent<Rigidbody>().mass = WEAPON_MASS;
                g.GetComponent<Rigidbody>().useGravity = false;
            });
        Engine.RegisterPrefab(SceneManager.GetObstaclePath("ObstacleRoadFlower"), g =>
        {
            Animation open = g.AddComponent<RoadFllower>().OpenAnim;
            open.clip = clips["OpenAnim"];
            open.playAutomatically = false;
        });
        Engine.RegisterPrefab("Prefabs/WaterLiquid", typeof(WaterBuild));
        Engine.RegisterPrefab(CanBeAttacked.HP_BAR_PATH, g =>
        {
            g.AddComponent<ShowSlider>();
            Child(g.transform, "Slider", typeof(UISlider));
        });
        foreach (Type script in RootScripts)
            new GameObject(script.Name).AddComponent(script);
        foreach (Type script in SceneLookScripts)
            new GameObject(script.Name).AddComponent(script);
    }

    // What the scene holds for a new game script: each reference to a game script that is not a scene
    // root is a child carrying it (a shop row named after its item, e.g. IBDashInShop, sells that
    // item), and the arrays of the table above get their elements.
    static void Lay(Component c)
    {
        for (Type t = c.GetType(); t != null && t.Assembly == typeof(UILogic).Assembly; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!IsSerialized(f)) continue;
                Type ft = f.FieldType;
                foreach ((Type type, string field, int count) in Arrays)
                    if (type == t && field == f.Name)
                    {
                        Type et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                        IList items = ft.IsArray ? Array.CreateInstance(et, count) : (IList)Activator.CreateInstance(ft);
                        for (int i = 0; i < count; i++)
                        {
                            object e = Child(c, f.Name + i, et);
                            if (ft.IsArray) items[i] = e; else items.Add(e);
                        }
                        f.SetValue(c, items);
                    }
                if (f.GetValue(c) != null || !typeof(MonoBehaviour).IsAssignableFrom(ft) || ft.IsAbstract || ft.Assembly != t.Assembly
                    || RootScripts.Contains(ft) || InParents(c.transform, ft))
                    continue;
                Component script = (Component)Child(c, f.Name, ft);
                f.SetValue(c, script);
                if (script is ItemInShopBase shop && Enum.TryParse(f.Name.Replace("InShop", ""), out ChipType item))
                    shop.CurItemType = (int)item;
            }
        if (c.GetType().Name == "WeaponManager")
            Field(c.GetType(), "PrefabLst").SetValue(c, Enum.GetValues(typeof(WeaponType)).Cast<WeaponType>()
                .Select(type => Resources.Load<GameObject>("Prefabs/Weapon/" + type)).ToList());
        if (c is ConditionController condition)
            condition.visCamera = CameraController.m_pIns.MainCamera;
        // The result panel's badges pop in with a scale and a fade.
        if (c is FinishPanelLogic finish)
            foreach (GameObject badge in new[] { finish.CoinBuffObj, finish.ScoreBuffObj, finish.VipAwardBuffObj })
            {
                badge.AddComponent<TweenScale>();
                badge.AddComponent<TweenAlpha>();
            }
        // The revive offer's texts and buttons are inside it.
        if (c is MainPanelLogic main)
            foreach (Component part in new Component[] { main.ResurrectDescTxt, main.ResurrectCountDownTxt, main.ResurrectNoBtn.transform, main.SuperResurrectBtn.transform })
                part.transform.SetParent(main.ResurrectTipObj.transform, false);
        foreach ((Type tutorial, string file) in TutorialFiles)
            if (c.GetType() == tutorial)
                typeof(LevelTutorialBase).GetField("contentFileName", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, file);
        if (c is DialogManager)
            Finger(c.transform.Find("forceClickAnim").gameObject, false);
        // Each quiz option button carries its sprite, button and answer script.
        if (c is QuestionPanelLogic quiz)
            quiz.QuestionOption = quiz.OptionsObj.Select(o =>
            {
                o.AddComponent<UISprite>();
                o.AddComponent<UIButton>();
                return o.AddComponent<QuesOptionsLogic>();
            }).ToArray();
        // The lantern shop's rows, one a table entry in the table's order: gifts on one page, outfits on the other.
        if (c is LanternShopPanelLogic lantern)
            foreach (LanternShop item in Singleton<LanternShopInfo>.Instance.GetLanternShopLst())
            {
                Type row = item.IsCloth ? typeof(SuitItemInLanternShop) : typeof(GiftInLanternShop);
                object r = Child((item.IsCloth ? lantern.ClothesPageRoot : lantern.GiftsPageRoot).transform, row.Name + item.Index, row);
                row.GetField("itemIndex", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(r, item.Index);
            }
        // The ladder's rising row is a rank row with its own animation.
        if (c is RankPanelLogic ladder)
        {
            ladder.BoostAnimObj.AddComponent<RankItemInfo>();
            ladder.BoostAnimObj.AddComponent<Animation>();
        }
        if (c is PandaSuitManager panda)
            panda.BambooText = Enum.GetValues(typeof(CLOTH_INDEX_TYPE)).Cast<CLOTH_INDEX_TYPE>()
                .Select(suit => Resources.Load<Texture>("Textures/Bamboo" + suit.GetSuitIndex())).ToList();
        if (c is HeroSuitManager suits)
        {
            suits.RoleType = Enumerable.Range(HeroType.BHSon, HeroType.Panada)
                .FirstOrDefault(hero => string.Equals(HeroType.GetNameByType(hero), c.gameObject.name, StringComparison.OrdinalIgnoreCase));
            // A root for each accessory the outfits name.
            foreach (string pendent in Resources.Load<TextAsset>("CSV/ClothPendentInfo").text.Split(',', '\n').Select(s => s.Trim()).Where(s => s.StartsWith("Pendent_") || s.StartsWith("Mom_")).Distinct())
                suits.HeroSuitRoot.Add((GameObject)Child(c, pendent, typeof(GameObject)));
        }
        // The hero carries no model until the game loads one.
        if (c is ModelLogic model)
            model.CurrentModel = null;
        // The character panel: the full-level sprite is its button, the hero packs' buttons are blank
        // sprites, and the outfit slots (the fifth is the iron face man's own button, hidden for the others).
        if (c is CharacterPanelLogic heroes)
        {
            heroes.FullTxt.gameObject.AddComponent<UIButton>();
            foreach (string pack in new[] { "mrRightPackageObj", "goddesPackageObj", "ironFackPackageObj" })
                ((GameObject)Field(heroes, pack)).AddComponent<UISprite>();
            foreach (CLOTH_INDEX_TYPE suit in new[] { CLOTH_INDEX_TYPE.SECOND, CLOTH_INDEX_TYPE.THIRD, CLOTH_INDEX_TYPE.FOURTH })
                ((SuitButtonItem)Child(c, "Suit" + suit, typeof(SuitButtonItem))).SuitIndex = suit;
            heroes.ExChangeBtn5.AddComponent<SuitButtonItem>().SuitIndex = CLOTH_INDEX_TYPE.FIFTH;
            heroes.ExChangeBtn5.SetActive(false);
        }
    }

    // An obstacle prefab: its box, hit box and (for the holders) animation, then its script.
    static ObstacleBase Obstacle(GameObject g, Type script)
    {
        g.tag = CommonStr.Instance.ObstacleStr;
        BoxCollider box = g.GetComponent<BoxCollider>() ?? g.AddComponent<BoxCollider>();
        RoadHelpCollider help = g.AddComponent<RoadHelpCollider>();
        g.AddComponent<Animation>();
        Component c = g.AddComponent(script);
        script.GetField("HelpCollider")?.SetValue(c, help);
        script.GetField("SelfCollider")?.SetValue(c, box);
        foreach ((Type holder, string slot, Vector3 pos) in PlushSlots)
            if (holder == script)
                ((Transform)Field(script, slot).GetValue(c)).localPosition = pos;
        if (c is ObstacleQiaoqiaoban)
            Field(typeof(QiaoqiaobanAnimCallBack), "qiaoqiaoban").SetValue(g.AddComponent<QiaoqiaobanAnimCallBack>(), c);
        ObstacleBase obstacle = (ObstacleBase)c;
        obstacle.ThisRoot = g;
        return obstacle;
    }

    static FieldInfo Field(Type t, string name) => t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    static readonly System.Collections.Generic.Dictionary<string, AnimationClip> clips = new System.Collections.Generic.Dictionary<string, AnimationClip>();

    // A finger hint: its tapping clip plays when it shows (the tutorial's force-click finger is played
    // by DialogManager instead).
    static GameObject Finger(GameObject g, bool playsWhenShown = true)
    {
        Animation anim = g.GetComponent<Animation>() ?? g.AddComponent<Animation>();
        if (playsWhenShown)
            anim.clip = clips["FingerAnim"];
        g.AddComponent<FingerAnimEvent>();
        return g;
    }

    static bool InParents(Transform t, Type type) =>
        t != null && (t.GetComponent(type) != null || InParents(t.parent, type));

    static bool IsSerialized(FieldInfo f) =>
        !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

    static object Child(Component parent, string name, Type type) => Child(parent.transform, name, type);

    static object Child(Transform parent, string name, Type type)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent, false);
        if (type == typeof(GameObject)) return g;
        if (type == typeof(Transform)) return g.transform;
        return g.AddComponent(type);
    }
}
