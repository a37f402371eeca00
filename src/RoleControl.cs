using UnityEngine;
using HeroType = GameLogicNew.RoleLogicNew.HeroType;

/// <summary>
/// The hero in a run. Each frame of a running game (started, alive, not paused) it goes forward at
/// SpeedManager's speed (faster while dashing) along the road through its move behaviour, slides
/// to its lane (three lanes LANE_WIDTH apart), jumps and falls, slides, rises to fly while
/// FlyControl flies, throws its weapon, and reports the distance to RoleRunLogic. Its box (tag Player, a kinematic
/// rigidbody) meets obstacles through the engine's overlap messages: an obstacle or car kills
/// unless the hero is protected (dash, flight, titan, just revived or hurt) or a shield blocks it;
/// what the boss throws costs a HP; at 0 HP, or on touching the boss, DeathControl takes the
/// death.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class RoleControl : MonoBehaviour
{
    public static RoleControl m_pIns = null;

    // Lanes at -LANE_WIDTH, 0 and LANE_WIDTH across the road; the PK rival takes the other side.
    public const float LANE_WIDTH = 2f;
    public const int PK_LANE = -1;
    public const float LANE_CHANGE_SPEED = 20f;
    public const float JUMP_SPEED = 12f;
    public const float HIGH_JUMP_SPEED = 16f;
    public const float GRAVITY = 40f;
    public const float SLIDE_TIME = 0.8f;
    public const float FLY_HEIGHT = 6f;
    public const float FLY_RISE_SPEED = 10f;
    public const float DASH_SPEED_RATE = 1.5f;
    // Seconds the hero passes through obstacles after a revive, and after a hit it survived.
    public const float REVIVE_PROTECT_TIME = 2f;
    public const float HURT_PROTECT_TIME = 1f;

    // The thrown weapon: its damage, where the hero holds it, and how long it flies before it goes
    // back to WeaponManager.
    public const float WEAPON_ATTACK = 50f;
    public static readonly Vector3 WEAPON_HAND = new Vector3(0, 1f, 1f);
    public const float WEAPON_FLY_TIME = 2f;

    public static readonly Vector3 BOX_SIZE = new Vector3(0.8f, 1.8f, 0.8f);
    public static readonly Vector3 SLIDE_BOX_SIZE = new Vector3(0.8f, 0.8f, 0.8f);

    public const string RUN_ANIM = "Run";
    public const string JUMP_ANIM = "Jump";
    public const string SLIDE_ANIM = "Slide";
    public const string FLY_ANIM = "Fly";
    public const string DEATH_ANIM = "Death";

    // The model's animation control (ModelLogic sets it when the model is shown).
    [HideInInspector]
    public DynamicAnimControl4Hero m_animation;
    // Speed of the run animation (the titan slows it).
    [HideInInspector]
    public float m_runAnimationSpeed = 1f;

    /// <summary>
    /// Where the run starts; the start scenery is put there.
    /// </summary>
    public Transform InitSceneStart { get; private set; }

    public RoleMoveFollowPoint RoleMove { get; private set; }

    public bool IsDead { get; private set; }
    public bool IsPKGame { get; private set; }

    private BoxCollider box;
    private TitanLogicClient titanLogic = new TitanLogicClient();
    private bool bInRun;
    private bool bMoving;
    private int targetLane;
    private float laneX;
    private float height;
    private float vSpeed;
    private float slideTimer;
    private float protectTimer;
    private Transform weaponHand;

    void Awake()
    {
        m_pIns = this;
        gameObject.tag = CommonStr.Instance.PlayerStr;
        box = GetComponent<BoxCollider>();
        box.isTrigger = false;
        Rigidbody body = GetComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        RestoreRadius();

        InitSceneStart = new GameObject("InitSceneStart").transform;
        InitSceneStart.position = transform.position;
        InitSceneStart.rotation = transform.rotation;
        weaponHand = new GameObject("WeaponHand").transform;
        weaponHand.parent = transform;
        weaponHand.localPosition = WEAPON_HAND;

        titanLogic.Init(this);
        ChangeRoleMoveBehavior(RoleMoveType.Foward);
    }

    /// <summary>
    /// A run is on its way in, the hero moving as soon as the game is unpaused.
    /// </summary>
    public bool IsRunning
    {
        get { return bInRun && !IsDead && !GameUIController.m_pIns.m_PauseGame; }
    }

    /// <summary>
    /// Obstacles do not hurt the hero now (they still break on it).
    /// </summary>
    public bool IsProtected
    {
        get
        {
            return protectTimer > 0 || RoleLogic.m_pIns.IsDashing || FlyControl.m_pIns.IsFlying
                || Singleton<TitanRunningData>.Instance.BeInTitanState;
        }
    }

    public int CurLane
    {
        get { return targetLane; }
    }

    public float getRoleSpeed()
    {
        return SpeedManager.m_pIns.speed * (RoleLogic.m_pIns.IsDashing ? DASH_SPEED_RATE : 1f);
    }

    #region start, reset, revive
    /// <summary>
    /// A run is being set up: the current hero's model is shown under the hero, in the outfit its
    /// player chose.
    /// </summary>
    public void Init()
    {
        bInRun = true;
        ModelLogic model = RoleRunLogic.m_pIns.ModelLogicObj;
        model.InitRoleModel(HeroType.GetNameByType(GameRunningData.m_pIns.CurHeroType));
        model.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(Singleton<SuitManager>.Instance.NowDressSuit(GameRunningData.m_pIns.CurHeroType), false, true);
        model.SetHeroRender();
        model.GameStart();
    }

    /// <summary>
    /// The hero back at the start, alive, on the middle lane (its side in a PK race), on the
    /// ground, normal size, box and time scale.
    /// </summary>
    public void Reset()
    {
        RoleRunLogic.m_pIns.SetResetTitan(true);
        SetTitanState(false);
        titanLogic.Reset();
        RoleRunLogic.m_pIns.SetResetTitan(false);

        if (!Singleton<GameModeControl>.Instance.IsInPKMode())
        {
            IsPKGame = false;
        }
        IsDead = false;
        targetLane = IsPKGame ? PK_LANE : 0;
        laneX = targetLane * LANE_WIDTH;
        height = 0;
        vSpeed = 0;
        slideTimer = 0;
        protectTimer = 0;
        transform.position = InitSceneStart.position;
        transform.rotation = InitSceneStart.rotation;
        ChangeRoleMoveBehavior(RoleMoveType.Foward);
        RestoreRadius();
        RestoreTimeScale();
        m_runAnimationSpeed = 1f;
        if (m_animation != null && m_animation.HeroAnim != null)
        {
            m_animation.CrossFade(m_animation.HeroAnim.GetIdleAnim());
        }
    }

    /// <summary>
    /// The move behaviour starts from where the hero stands.
    /// </summary>
    public void ChangeRoleMoveBehavior(RoleMoveType _type)
    {
        float yaw = transform.eulerAngles.y;
        Quaternion rot = Quaternion.Euler(0, yaw, 0);
        Vector3 pathPos = transform.position - rot * Vector3.right * laneX - Vector3.up * height;
        switch (_type)
        {
            case RoleMoveType.Foward:
                RoleMove = new RoleMoveFollowPoint(pathPos, yaw);
                break;
        }
    }

    /// <summary>
    /// The hero comes in: its appear animation plays and, unless a tutorial level starts it (the
    /// story and LV_1, LV_5 tutorials) or a level's unseen story plays first, the camera's start
    /// animation leads into the run.
    /// </summary>
    public void PlayStartPaperAnim()
    {
        if (m_animation != null && m_animation.HeroAnim != null)
        {
            m_animation.CrossFade(m_animation.HeroAnim.GetAppearAnim());
        }
        TutorialControl tutorial = Singleton<TutorialControl>.Instance;
        if (tutorial.IsTutorialEnable && Singleton<GameModeControl>.Instance.IsInLevelMode()
            && (tutorial.TutorialProgress == TUTORIAL_STAGE.LV_1 || tutorial.TutorialProgress == TUTORIAL_STAGE.LV_5))
        {
            TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.LEVEL_START);
            return;
        }
        LevelStoryManager stories = Singleton<LevelStoryManager>.Instance;
        int levelId = Singleton<LevelRoadConfigManager>.Instance.CurLevelId;
        if (Singleton<GameModeControl>.Instance.IsInLevelMode() && stories.ContainStory(levelId) && !stories.IsLevelPlayed(levelId))
        {
            // The level's story comes first; its last line starts the run.
            stories.GetCurLeveStory(levelId).ShowStep(0);
            return;
        }
        MainCameraAnimController.m_pIns.StartGameTruly();
    }

    /// <summary>
    /// A PK race: the hero runs on its side of the road.
    /// </summary>
    public void PKGameSet()
    {
        IsPKGame = true;
        targetLane = PK_LANE;
        laneX = targetLane * LANE_WIDTH;
    }

    /// <summary>
    /// The PK race starts from the hero's start line, in its model (its outfit goes on next).
    /// </summary>
    public void PKGameStart()
    {
        IsPKGame = true;
        RoleRunLogic.m_pIns.ModelLogicObj.InitRoleModel(HeroType.GetNameByType(GameRunningData.m_pIns.CurHeroType));
        IsDead = false;
        transform.position = InitSceneStart.position + InitSceneStart.right * laneX;
        transform.rotation = InitSceneStart.rotation;
        ChangeRoleMoveBehavior(RoleMoveType.Foward);
    }

    /// <summary>
    /// Back to life where it died, with _rate of its max HP; it passes through obstacles for
    /// REVIVE_PROTECT_TIME. _sparkle adds the power-up sparkle (super revive).
    /// </summary>
    public void Revive(float _rate, bool _sparkle)
    {
        RoleRunLogic.m_pIns.SetResetTitan(true);
        SetTitanState(false);
        RoleRunLogic.m_pIns.SetResetTitan(false);

        IsDead = false;
        height = 0;
        vSpeed = 0;
        slideTimer = 0;
        RestoreRadius();
        RestoreTimeScale();
        RoleRunLogic.m_pIns.ReviveHP(_rate);
        protectTimer = REVIVE_PROTECT_TIME;
        DeathControl.m_pIns.Reset();
        if (_sparkle)
        {
            EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_POWERUP, transform.position, transform.rotation, true);
        }
        applyPosition();
        ContinueAnim();
    }
    #endregion

    #region moves
    public void MoveLeft()
    {
        if (!IsRunning)
        {
            return;
        }
        targetLane = Mathf.Max(-1, targetLane - 1);
    }

    public void MoveRight()
    {
        if (!IsRunning)
        {
            return;
        }
        targetLane = Mathf.Min(1, targetLane + 1);
    }

    /// <summary>
    /// Only from the ground; higher with the jump shoes.
    /// </summary>
    public void Jump()
    {
        if (!IsRunning || height > 0 || FlyControl.m_pIns.IsFlying)
        {
            return;
        }
        endSlide();
        vSpeed = RoleLogic.m_pIns.IsHighJump ? HIGH_JUMP_SPEED : JUMP_SPEED;
        playAnim(JUMP_ANIM);
    }

    /// <summary>
    /// The box shrinks to SLIDE_BOX_SIZE for SLIDE_TIME; in the air the hero drops at once.
    /// </summary>
    public void Slide()
    {
        if (!IsRunning || FlyControl.m_pIns.IsFlying)
        {
            return;
        }
        if (height > 0)
        {
            vSpeed = -JUMP_SPEED * 2;
        }
        slideTimer = SLIDE_TIME;
        box.size = SLIDE_BOX_SIZE;
        box.center = new Vector3(0, SLIDE_BOX_SIZE.y / 2, 0);
        playAnim(SLIDE_ANIM);
    }

    private void endSlide()
    {
        if (slideTimer > 0)
        {
            slideTimer = 0;
            RestoreRadius();
        }
    }

    /// <summary>
    /// The hero throws its weapon ahead along its lane.
    /// </summary>
    public void Throw()
    {
        if (!IsRunning)
        {
            return;
        }
        Weapon weapon = WeaponManager.m_pIns.GetWeapon(WeaponType.Normal);
        weapon.Init(weaponHand, WEAPON_ATTACK);
        weapon.ThrowAway();
        WeaponManager.m_pIns.CollectWeapon(weapon, WEAPON_FLY_TIME);
    }

    public void StartDash()
    {
        SwitchRoleTextureLogic.m_pIns.SwitchTexture(Resources.Load<Texture>(SwitchRoleTextureLogic.DASH_TEX));
        SoundController.m_pIns.PlaySoundByName("Dash");
    }

    public void EndDash()
    {
        SwitchRoleTextureLogic.m_pIns.Reset();
    }

    /// <summary>
    /// The titan power-up on or off (TitanLogicClient grows or shrinks the hero).
    /// </summary>
    public void SetTitanState(bool _beInTitanState)
    {
        titanLogic.OnTitanStateChangeHandler(_beInTitanState);
    }

    void Update()
    {
        if (!IsRunning)
        {
            bMoving = false;
            return;
        }
        if (!bMoving)
        {
            // Set off again (run start, after a pause or a revive): the run animation goes on.
            bMoving = true;
            ContinueAnim();
        }
        float dt = Time.deltaTime;
        float distance = getRoleSpeed() * dt;
        RoleMove.Move(distance);
        laneX = Mathf.MoveTowards(laneX, targetLane * LANE_WIDTH, LANE_CHANGE_SPEED * dt);

        if (FlyControl.m_pIns.IsFlying)
        {
            height = Mathf.MoveTowards(height, FLY_HEIGHT, FLY_RISE_SPEED * dt);
            vSpeed = 0;
        }
        else if (height > 0 || vSpeed > 0)
        {
            vSpeed -= GRAVITY * dt;
            height += vSpeed * dt;
            if (height <= 0)
            {
                height = 0;
                vSpeed = 0;
                ContinueAnim();
            }
        }

        if (slideTimer > 0)
        {
            slideTimer -= dt;
            if (slideTimer <= 0)
            {
                endSlide();
                ContinueAnim();
            }
        }
        if (protectTimer > 0)
        {
            protectTimer -= dt;
        }

        applyPosition();
        titanLogic.CallUpdate();
        RoleRunLogic.m_pIns.AddDistance(distance);
    }

    private void applyPosition()
    {
        transform.position = RoleMove.PathPos + RoleMove.Right * laneX + Vector3.up * height;
        transform.rotation = RoleMove.Rotation;
    }
    #endregion

    #region hits
    void OnCollisionEnter(Collision _collisionInfo)
    {
        onHit(_collisionInfo.collider);
    }

    void OnTriggerEnter(Collider _other)
    {
        onHit(_other);
    }

    /// <summary>
    /// Obstacles (the tags GameRunningInfo lists), cars and flower cars kill unless the hero is
    /// protected or a shield blocks the collision; what the boss throws costs a HP (none left
    /// kills); touching the boss (tag Death) kills.
    /// </summary>
    private void onHit(Collider _other)
    {
        if (!bInRun || IsDead || _other == null)
        {
            return;
        }
        string tag = _other.tag;
        CommonStr str = CommonStr.Instance;
        if (tag == str.DeathStr)
        {
            if (protectTimer <= 0)
            {
                die(DEATH_TYPE.BOSS);
            }
            return;
        }
        bool bossWeapon = tag == str.BossWeaponStr;
        bool car = tag.StartsWith(str.CarStr);
        if (!bossWeapon && !car && !tag.StartsWith(str.FlowerCarStr) && !Singleton<GameRunningInfo>.Instance.Contains(tag))
        {
            return;
        }
        if (IsProtected)
        {
            return;
        }
        if (RoleLogic.m_pIns.UseShield())
        {
            protectTimer = HURT_PROTECT_TIME;
            SoundController.m_pIns.PlaySoundByName("Shield");
            return;
        }
        if (!bossWeapon)
        {
            die(car ? DEATH_TYPE.CAR : DEATH_TYPE.OBSTACLE);
        }
        else if (RoleRunLogic.m_pIns.LoseHP(1))
        {
            die(DEATH_TYPE.HP_EMPTY);
        }
        else
        {
            // Survived: the hero blinks (a speed change of 0) and is protected a moment.
            protectTimer = HURT_PROTECT_TIME;
            SpeedManager.m_pIns.ChangeSpeed(0);
        }
    }

    private void die(DEATH_TYPE _type)
    {
        IsDead = true;
        vSpeed = 0;
        playAnim(DEATH_ANIM);
        DeathControl.m_pIns.EnterDeath(_type);
    }
    #endregion

    #region animation, radius, time scale
    /// <summary>
    /// The animation of what the hero does now, the run at m_runAnimationSpeed.
    /// </summary>
    public void ContinueAnim()
    {
        if (IsDead)
        {
            return;
        }
        if (FlyControl.m_pIns.IsFlying)
        {
            playAnim(FLY_ANIM);
        }
        else if (slideTimer > 0)
        {
            playAnim(SLIDE_ANIM);
        }
        else if (height > 0)
        {
            playAnim(JUMP_ANIM);
        }
        else if (m_animation != null)
        {
            m_animation.CrossFade(RUN_ANIM, m_runAnimationSpeed);
        }
    }

    private void playAnim(string _anim)
    {
        if (m_animation != null)
        {
            m_animation.CrossFade(_anim);
        }
    }

    /// <summary>
    /// The hero's box back to its running size.
    /// </summary>
    public void RestoreRadius()
    {
        box.size = BOX_SIZE;
        box.center = new Vector3(0, BOX_SIZE.y / 2, 0);
    }

    public void RestoreTimeScale()
    {
        Time.timeScale = 1f;
    }
    #endregion
}
