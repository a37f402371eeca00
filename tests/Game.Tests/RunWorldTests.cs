/*
 * Each test starts a run, empties the road, lays obstacles through Lay at fixed distances ahead of
 * the hero, then plays scripted frames and inputs and checks death, obstacle and pool state, boss
 * and thrown health, the titan's scale and camera, and the scene's look. Frame counts are chosen
 * so the hero reaches each laid obstacle within them. Static state such as
 * SceneBuilder.RoadNumberToChange is set back in a finally block so later tests see the usual
 * value.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The run's world: obstacles, plush toys, the thrown weapon, the titan and the scene's looks. Each
/// test clears the random road and lays its own obstacles ahead of the hero, as SceneBuilder does.
/// </summary>
public class RunWorldTests : GameTest
{
    /// <summary>
    /// Box sizes handed to each obstacle as its Size, one per obstacle kind.
    /// </summary>
    static readonly Vector3 Chair = new Vector3(1.6f, 1, 1.4f), Board = new Vector3(1.6f, 2.4f, 0.4f), CarSize = new Vector3(1.8f, 1.8f, 4);
    static readonly Vector3 Barrel = new Vector3(1.6f, 1.2f, 1);
    static readonly Vector3 Seesaw = new Vector3(1.8f, 1.4f, 3), Totem = new Vector3(1.8f, 3, 1.8f);

    /// <summary>
    /// Places an obstacle in lane x at height y, ahead units past the hero's z at the time of the
    /// call, so obstacles laid before any frames share the run's start as origin.
    /// </summary>
    static GameObject Lay(string type, float x, float ahead, Vector3 size, string tag = "Obstacle", int life = 1, float y = 0) =>
        SceneManager.m_pIns.CreateObstacle(new RoadInfo.Obstacle { Type = type, Tag = tag, Size = size, Life = life,
            Pos = new Vector3(x, y, RoleControl.m_pIns.transform.position.z + ahead) }, Vector3.zero);

    void StartOnEmptyRoad()
    {
        FinishTutorial();
        StartEndlessRun();
        SceneBuilder.m_pIns.ClearAllRoads();
    }

    [Fact]
    public void ObstaclesAreJumpedSlidOrDodgedMoveAndKillInTheirLane()
    {
        StartOnEmptyRoad();
        RoleControl hero = RoleControl.m_pIns;
        float start = hero.transform.position.z;
        // The chair at 7 is jumped with the up swipe after 12 frames, the board raised to height 1
        // at 18 is slid under with the down swipe, and the car and BaoZhen-free eel start at 40 in
        // the side lanes.
        Lay("DeckChair", 0, 7, Chair);
        Lay("IndicatorBoard", 0, 18, Board, y: 1);
        GameObject car = Lay("MovingCar", -2, 40, CarSize, "Car", 2);
        GameObject eel = Lay("MovingEel", 2, 40, new Vector3(1.6f, 1, 3));
        Play("frames 12\ncall TouchScreenInput.OnSwipeUp\nframes 25\ncall TouchScreenInput.OnSwipeDown\nframes 20");
        Assert.False(hero.IsDead);
        // Both moving obstacles were laid at start + 40, so being nearer than that shows they
        // moved toward the hero, the eel further than the car.
        Assert.True(eel.transform.position.z < car.transform.position.z && car.transform.position.z < start + 40);
        // A shield (one in stock, used in the run) takes a hit; a lane change dodges; a barrel in the lane kills.
        ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.ICPShield, 1, true);
        Play("call RoleRunLogic.UseItem " + GameLogicNew.ItemLogic.ItemType.ICPShield);
        // The barrel at 10 in the hero's lane hits; the shield takes the hit and is used up, so
        // the hero lives without a shield.
        Lay("ObstacleStillBarrel", 0, 10, Barrel);
        Play("frames 45");
        Assert.False(hero.IsDead || RoleLogic.m_pIns.HasShield);
        Lay("ObstacleStillBarrel", 0, 5, Barrel);
        // The left swipe dodges the barrel in the middle lane; lane -1 lies at x -2, where the
        // next barrel is laid and kills.
        Play("call TouchScreenInput.OnSwipeLeft\nframes 30");
        Assert.False(hero.IsDead);
        Lay("ObstacleStillBarrel", -2, 5, Barrel);
        Play("frames 30");
        Assert.True(hero.IsDead);
    }

    [Fact]
    public void ATitanSmashesTheSeesawAndTotemWhosePlushGoesBackToThePoolForTheNextHolder()
    {
        StartOnEmptyRoad();
        RoleControl hero = RoleControl.m_pIns;
        GameObject seesaw = Lay("QiaoqiaobanObstacle", 0, 30, Seesaw);
        GameObject totem = Lay("ObstableTute", 0, 40, Totem);
        // The seesaw's BaoZhen pieces are of two kinds.
        BaoZhen[] pieces = seesaw.GetComponentsInChildren<BaoZhen>();
        Assert.Equal(2, pieces.Select(p => p.BZType).Distinct().Count());
        Play("frames 70");
        Assert.True(seesaw.GetComponent<Animation>().isPlaying);
        pieces = pieces.Concat(totem.GetComponentsInChildren<BaoZhen>()).ToArray();
        Assert.Equal(6, pieces.Length);
        Play("call RoleControl.SetTitanState true\nframes 150");
        Assert.False(hero.IsDead);
        // The titan runs through both: neither obstacle nor any piece stays active, and the hero
        // lives.
        Assert.False(seesaw.activeSelf || totem.activeSelf || pieces.Any(p => p.gameObject.activeSelf));
        BaoZhen[] next = Lay("QiaoqiaobanObstacle", 0, 20, Seesaw).GetComponentsInChildren<BaoZhen>();
        // Two pieces of the new seesaw are objects met before, so deactivated pieces are taken
        // again.
        Assert.Equal(2, next.Count(pieces.Contains));
    }

    // A player past the tutorial starts the level from the level choice; the road is left empty.
    void StartLevelOnEmptyRoad(int _level)
    {
        FinishTutorial();
        LocalInfoLogic.m_pIns.SetInt("OpenedLevel", _level);
        Play("call InitPanelLogic.Invoke_CharacterPanel\nframes 5\ncall CharacterPanelLogic.Invoke_StartGame\nframes 5\n"
            + "call LevelChoicePanelLogic.Invoke_ChooseLevel " + _level + "\ncall GameUIController.Invoke_StartLevelGame\nframes 60");
        SceneBuilder.m_pIns.ClearAllRoads();
    }

    // The first thing the boss throws once it is on its way.
    static GameObject NextThrown()
    {
        GameObject thrown = null;
        // Checks every 5 frames, up to 30 times or 150 frames, for an active object with the boss
        // weapon tag.
        for (int i = 0; i < 30 && thrown == null; i++)
        {
            Play("frames 5");
            thrown = Engine.SceneObjects.FirstOrDefault(g => g.activeSelf && g.CompareTag(CommonStr.Instance.BossWeaponStr));
        }
        // A found throw starts more than 10 units ahead of the hero; with none found the check
        // fails on null.
        Assert.True(thrown.transform.position.z > RoleControl.m_pIns.transform.position.z + 10);
        return thrown;
    }

    [Fact]
    public void ATapThrowsTheWeaponThatBreaksAnObstacleAndHurtsTheBossAndWhatItThrows()
    {
        GameObject bossBar = BossViewLogic.m_pIns.HPSlider.gameObject;
        Assert.False(bossBar.activeSelf);
        StartLevelOnEmptyRoad(5);
        GameObject chair = Lay("DeckChair", 0, 15, Chair);
        // The tap's weapon breaks the chair at 15 and never reaches the boss, whose health stays
        // full.
        Play("call TouchScreenInput.OnTap\nframes 40");
        Assert.False(chair.activeSelf);
        BossLogicManager.BossLogic boss = BossLogicManager.m_pIns.CurBossLogic;
        Assert.Equal(boss.MaxHP, boss.HP);
        Assert.True(bossBar.activeSelf);
        int hp = RoleRunLogic.m_pIns.HP;
        // What the boss throws down the hero's lane costs a HP; a hit shows its bar, a second knocks it down.
        NextThrown();
        // Left untouched, the throw reaches the hero and costs one HP without killing.
        Play("frames 60");
        Assert.Equal(hp - 1, RoleRunLogic.m_pIns.HP);
        Assert.False(RoleControl.m_pIns.IsDead);
        GameObject thrown = NextThrown();
        Play("call TouchScreenInput.OnTap\nframes 25");
        // One tap leaves the thrown object's bar at the share of its health left after one weapon
        // hit, compared to three decimal places.
        Assert.Equal(1f - RoleControl.WEAPON_ATTACK / BossLogicManager.THROWN_HP, thrown.GetComponentInChildren<UISlider>().value, 3);
        Play("call TouchScreenInput.OnTap\nframes 10");
        // The second hit removes it; a destroyed Unity object compares equal to null, hence both
        // cases.
        Assert.True(thrown == null || !thrown.activeSelf);
        Assert.Equal(hp - 1, RoleRunLogic.m_pIns.HP);
        Play("call TouchScreenInput.OnTap\nframes 50");
        // With nothing in the way the third tap hits the boss for the weapon's attack, cut to an
        // int.
        Assert.Equal(boss.MaxHP - (int)RoleControl.WEAPON_ATTACK, boss.HP);
    }

    [Fact]
    public void TheTitanGrowsPassesThroughObstaclesAndShrinksBack()
    {
        StartOnEmptyRoad();
        Transform hero = RoleControl.m_pIns.transform;
        Play("call RoleControl.SetTitanState true\nframes 70");
        Assert.Equal(3.5f, hero.localScale.x, 2);
        Assert.True(CameraFocus.m_pIns.TitanFollow);
        // A car 6 ahead in the hero's lane is passed through and broken while the titan lasts.
        GameObject car = Lay("ObstacleStillCar", 0, 6, CarSize, "Car", 2);
        Play("frames 30\ncall RoleControl.SetTitanState false\nframes 30");
        Assert.False(car.activeSelf);
        Assert.False(RoleControl.m_pIns.IsDead);
        Assert.Equal(1f, hero.localScale.x, 2);
        Assert.False(CameraFocus.m_pIns.TitanFollow);

        // A revive while it still grows ends the growth and its slow motion.
        Play("call RoleControl.SetTitanState true\nframes 3\ncall DeathControl.EnterDeath OBSTACLE\nframes 30\ncall RoleControl.Revive 1 false\nframes 70");
        Assert.Equal(1f, hero.localScale.x, 2);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void OnABendATapThrowsTheWeaponAtTheBendsFollowPoint()
    {
        StartOnEmptyRoad();
        Transform hero = RoleControl.m_pIns.transform;
        GameObject point = new GameObject("FollowPoint");
        // The follow point lies 20 to the side and 40 ahead, so a throw toward the bend turns off
        // the straight road.
        point.transform.position = hero.position + new Vector3(20, 0, 40);
        Singleton<RoadFollowPointManager>.Instance.SetFollowPoint(point.transform);
        Play("call TouchScreenInput.OnSwipeLeft\nframes 30\ncall TouchScreenInput.OnTap");
        // Compares headings in the ground plane: Atan2(x, z) in degrees, e.g. x 20 and z 40 give
        // about 26.6; one decimal place must agree.
        Vector3 dir = RoleControl.m_pIns.RoleMove.RotatePos - hero.position;
        Vector3 force = Engine.SceneObjects.Select(g => g.GetComponent<Weapon>()).First(w => w != null && w.gameObject.activeSelf && w.transform.parent == null).ForceDirect;
        Assert.Equal(Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg, Mathf.Atan2(force.x, force.z) * Mathf.Rad2Deg, 1);
    }

    [Fact]
    public void TheSeaLookComesWithTheSeaRoadAndGoesWithIt()
    {
        FinishTutorial();
        try
        {
            // The session's first sea comes after the five wall roads: its water, made in the run, takes the sea's tiles.
            SceneBuilder.RoadNumberToChange = 5;
            StartEndlessRun();
            // Waits up to 150 times 10 frames for the sea road type; two more frames let its water
            // set up.
            for (int i = 0; i < 150 && SceneBuilder.m_pIns.CurRoadType != RoadShapeType.ROAD_HIGH; i++)
                Play("frames 10");
            Play("frames 2");
            Assert.Equal(RoadShapeType.ROAD_HIGH, SceneBuilder.m_pIns.CurRoadType);
            // The water's live grid must hold the very objects of the sea tiles, compared element
            // by element.
            Assert.Equal(SeaTiles(), WaterTiles());
            Assert.DoesNotContain(Engine.Errors, e => e.Contains("Exception"));
            Restart();
            SceneBuilder.RoadNumberToChange = 0;
            // A level that opens on the sea road sets it so.
            Play("call InitPanelLogic.Invoke_EnterEndlessMode\nframes 5\ncall SceneBuilder.set_FirstRoadType ROAD_HIGH\n"
                + "call CharacterPanelLogic.Invoke_StartGame\nframes 5\ncall ItemBeginPanelLogic.Invoke_StartGame\nframes 60");
            ConditionController look = ConditionController.m_pIns;
            Assert.Equal(SceneType.Sea, look.CurSceneType);
            Assert.True(look.WaterLiquid.activeSelf && look.SeaEffect.All(e => e.activeSelf));
            // The sea widens the camera to 101 degrees; once the road turns low it is back at 70.
            Assert.Equal(101f, Camera.main.fieldOfView);
            // The water keeps the sea road's tiles (the second nine) around the camera.
            Assert.Equal(SeaTiles(), WaterTiles());
            Play("frames 90");
            Assert.Equal(RoadShapeType.ROAD_LOW, SceneBuilder.m_pIns.CurRoadType);
            Assert.False(look.WaterLiquid.activeSelf || look.SeaEffect.Any(e => e.activeSelf));
            Assert.Equal(70f, Camera.main.fieldOfView);
            Assert.Contains(Engine.SceneObjects, g => g.GetComponent<RoadFllower>()?.OpenAnim.isPlaying == true);
        }
        finally
        {
            // The static field outlives the test, so it is set back for the tests that follow.
            SceneBuilder.RoadNumberToChange = 5;
        }
    }

    static WaterBuild Water => ConditionController.m_pIns.WaterLiquid.GetComponent<WaterBuild>();
    /// <summary>
    /// The sea's tiles are the serialized grid past its first nine entries.
    /// </summary>
    static GameObject[] SeaTiles() => Water.m_GridObjSerilizationArray.Skip(9).ToArray();
    /// <summary>
    /// The live grid is private, so it is read by reflection.
    /// </summary>
    static GameObject[] WaterTiles() => (GameObject[])typeof(WaterBuild)
        .GetField("m_GridArray", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Water);

    [Fact]
    public void ALevelOnTheSnowRoadStartsInTheSnowWithNoBossOfAnEarlierRun()
    {
        // An endless run sets up its boss and ends before it comes.
        FinishTutorial();
        StartEndlessRun();
        Play("call TouchScreenInput.OnSwipeLeft");
        // The run ends by death, the revive is declined and the panels go back before the level is
        // chosen.
        PauseAndReviveTests.RunUntilDeath();
        Play("call MainPanelLogic.Invoke_ResurrectNo\nframes 5\ncall FinishPanelLogic.Invoke_Return\nframes 5\ncall CharacterPanelLogic.Invoke_Return\nframes 5");
        StartLevelOnEmptyRoad(6);
        // Level 6 starts with the snow effect and white fog, and no boss of the earlier run is
        // left.
        Assert.True(ConditionController.m_pIns.transform.Find("snowEff").gameObject.activeSelf);
        Assert.Equal(Color.white, RenderSettings.fogColor);
        Assert.Null(BossLogicManager.m_pIns.CurBossLogic);
    }
}
