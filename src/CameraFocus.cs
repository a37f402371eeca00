using UnityEngine;

/// <summary>
/// The main camera following the hero in a run: it stays behind the hero at an offset (farther in
/// boss levels, higher while flying, much farther while the hero is a titan) and looks down at the
/// pitch of the scene look (normal, portal, sea), easing to where it should be each frame. Before
/// the run truly starts it holds its start pose.
/// </summary>
public class CameraFocus : MonoBehaviour
{
    public static CameraFocus m_pIns = null;

    // The run has truly started (the camera's start animation is over).
    public static bool GameStartTruly;

    public static readonly Vector3 NORMAL_OFFSET = new Vector3(0f, 4f, -7f);
    public static readonly Vector3 BOSS_OFFSET = new Vector3(0f, 5f, -10f);
    public static readonly Vector3 FLY_OFFSET = new Vector3(0f, 5f, -9f);
    public static readonly Vector3 TITAN_OFFSET = new Vector3(0f, 8f, -14f);
    public static readonly Vector3 NORMAL_EULER = new Vector3(15f, 0f, 0f);
    public static readonly Vector3 PORTAL_EULER = new Vector3(10f, 0f, 0f);
    public static readonly Vector3 SEA_EULER = new Vector3(20f, 0f, 0f);
    // How fast the camera eases to its place (share of the way per second).
    public const float FOLLOW_RATE = 8f;

    public bool BeFollowing { get; private set; }
    public bool BossLevelFocus { get; private set; }
    public bool FlyStart { get; private set; }
    public bool TitanFollow { get; private set; }
    public Vector3 CurEuler { get; private set; }

    private bool initCaptured;
    private float initFOV;
    private Vector3 initPos;
    private Quaternion initRot;

    void Awake()
    {
        m_pIns = this;
        CurEuler = NORMAL_EULER;
    }

    void Start()
    {
        captureInit();
    }

    // The camera's pose and field of view when the game started, kept on first use.
    private void captureInit()
    {
        if (initCaptured)
        {
            return;
        }
        initCaptured = true;
        initFOV = cam.fieldOfView;
        initPos = cam.transform.position;
        initRot = cam.transform.rotation;
    }

    private Camera cam
    {
        get { return CameraController.m_pIns.MainCamera; }
    }

    private Vector3 curOffset
    {
        get
        {
            if (TitanFollow)
            {
                return TITAN_OFFSET;
            }
            if (FlyControl.m_pIns.IsFlying)
            {
                return FLY_OFFSET;
            }
            return BossLevelFocus ? BOSS_OFFSET : NORMAL_OFFSET;
        }
    }

    // Where the camera should be behind _hero, and how it should look.
    private Vector3 targetPos(Transform _hero)
    {
        return _hero.position + Quaternion.Euler(0, _hero.eulerAngles.y, 0) * curOffset;
    }

    private Quaternion targetRot(Transform _hero)
    {
        return Quaternion.Euler(0, _hero.eulerAngles.y, 0) * Quaternion.Euler(CurEuler);
    }

    private void snap(Transform _hero)
    {
        cam.transform.position = targetPos(_hero);
        cam.transform.rotation = targetRot(_hero);
    }

    void LateUpdate()
    {
        if (!BeFollowing)
        {
            return;
        }
        Transform hero = RoleControl.m_pIns.transform;
        float t = Mathf.Clamp01(FOLLOW_RATE * Time.deltaTime);
        cam.transform.position = Vector3.Lerp(cam.transform.position, targetPos(hero), t);
        cam.transform.rotation = targetRot(hero);
    }

    /// <summary>
    /// A run is set up: the camera waits behind the run's start point.
    /// </summary>
    public void Init()
    {
        BeFollowing = false;
        TitanFollow = false;
        snap(RoleControl.m_pIns.InitSceneStart);
    }

    /// <summary>
    /// The run starts: the camera begins to follow.
    /// </summary>
    public void StartAnim_Begin()
    {
        BeFollowing = true;
    }

    /// <summary>
    /// After a revive: following again, from right behind the hero.
    /// </summary>
    public void Reset()
    {
        TitanFollow = false;
        BeFollowing = true;
        snap(RoleControl.m_pIns.transform);
    }

    /// <summary>
    /// Back to the pose the camera had when the game started (the menus).
    /// </summary>
    public void ResetToInit()
    {
        BeFollowing = false;
        TitanFollow = false;
        BossLevelFocus = false;
        FlyStart = false;
        CurEuler = NORMAL_EULER;
        captureInit();
        cam.transform.position = initPos;
        cam.transform.rotation = initRot;
        RestoreFOV();
    }

    /// <summary>
    /// The run opens flying (_flyState) or not; a boss level (_levelId in level mode) keeps the
    /// camera farther back. A flying start follows at once.
    /// </summary>
    public void SetFlyState(bool _flyState, int _levelId)
    {
        FlyStart = _flyState;
        LevelConfig config = Singleton<BoxContentManager>.Instance.GetLevelInfo(_levelId);
        BossLevelFocus = Singleton<GameModeControl>.Instance.IsInLevelMode() && config != null && ExLevelGoalType.IsBoss(config.MajorGoal);
        if (_flyState)
        {
            BeFollowing = true;
        }
    }

    public void RestoreBossLevelFocus()
    {
        BossLevelFocus = false;
    }

    public void RestoreFOV()
    {
        captureInit();
        cam.fieldOfView = initFOV;
    }

    public void SetPreTitanFollow()
    {
        TitanFollow = true;
    }

    public void SetPostTitanFollow()
    {
        TitanFollow = false;
    }

    public void ChangeNormalQua()
    {
        CurEuler = NORMAL_EULER;
    }

    public void ChangePortalQua()
    {
        CurEuler = PORTAL_EULER;
    }

    public void ChangeSeaQua()
    {
        CurEuler = SEA_EULER;
    }
}
