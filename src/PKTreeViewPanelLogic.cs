/*
 * Fills the PK bracket panel: SetAndInit stores the room info, then Init draws the champion icon,
 * the award row, the goal text and each round's player and NPC icons from PKLogic's history and
 * PKRunningLogic's current TurnID. The award step can move to a new theme when the progress object
 * flags a turn change, and it runs before the goal text is read, so that text shows the new theme.
 * A hint finger stays up until the panel is first disabled. The button handlers either open the
 * character panel or start the next game, and they push this panel so it can be returned to.
 */
using UnityEngine;

public class PKTreeViewPanelLogic : BaseWin
{
	public UILabel GoalDesc;

	public PKTreeRoleInfo[] PlayerInfo;

	public PKTreeRoleInfo[] NPCInfo;

	public GameObject ChangeRoleBtn;

	public GameObject BigBtnObj;

	public UILabel BigBtnTxt;

	public UISprite ChampingIcon;

	public UISprite[] ChampionAwardIcon;

	public UILabel[] ChampionAwardTxt;

	/// <summary>
	/// Set in Awake, so it holds whichever instance woke last.
	/// </summary>
	public static PKTreeViewPanelLogic m_pIns = null;

	/// <summary>
	/// Stored by SetAndInit and dereferenced by showChampionAward when a turn change is flagged, so
	/// Init must not run before it is set in that case.
	/// </summary>
	private PKRoomInfo pkRoomInfo;

	public GameObject FingerAnimObj;

	/// <summary>
	/// True only while the first-visit hint is shown; OnDisable reads it so the seen flag is saved
	/// once.
	/// </summary>
	private bool showThemeFinger;

	/// <summary>
	/// Local position of the first award icon when two awards show; showChampionAward switches it
	/// to ONEAWARDPOS as soon as any award entry is empty.
	/// </summary>
	private static Vector3 TWOAWARDPOS = new Vector3(-7f, 164f, 0f);

	private static Vector3 ONEAWARDPOS = new Vector3(36f, 164f, 0f);

	private void Awake()
	{
		m_pIns = this;
	}

	/// <summary>
	/// The room info must be stored before Init, because showChampionAward may call RefreshThemeID
	/// on it.
	/// </summary>
	public void SetAndInit(PKRoomInfo _roomInfo, bool _isChampion)
	{
		pkRoomInfo = _roomInfo;
		Init(_isChampion);
		showFirstFinger();
	}

	/// <summary>
	/// A stored value of 0 under this key means the hint has not been seen yet; OnDisable writes 1
	/// after it has been shown.
	/// </summary>
	private void showFirstFinger()
	{
		if (LocalInfoLogic.m_pIns.GetInt("HaveForceSeePKTheme") == 0)
		{
			showThemeFinger = true;
			FingerAnimObj.SetActive(true);
			FingerAnimObj.transform.localPosition = new Vector3(-1.657104f, 152.359f, 0f);
		}
		else
		{
			FingerAnimObj.SetActive(false);
		}
	}

	public void Init(bool _isChampion)
	{
		ChampingIcon.spriteName = IconTool.GetChampionIconName(PKLogic.m_pIns.PKProgressInfoObj.CurModelID, "Icon_Kindergarten");
		showChampionAward();
		GoalDesc.SetText(PKLogic.m_pIns.GetThemeInfo(PKRunningLogic.m_pIns.ThemeID).Desc);
		int turnID = PKRunningLogic.m_pIns.TurnID;
		if (_isChampion)
		{
			BigBtnObj.SetActive(false);
			ChangeRoleBtn.SetActive(false);
		}
		else
		{
			BigBtnObj.SetActive(true);
			// TurnID 4 gets its own label and hides ChangeRoleBtn; in the same case
			// Invoke_StartPKGame opens the character panel instead of reusing a stored role.
			if (turnID == 4)
			{
				BigBtnTxt.SetText("选择角色");
				ChangeRoleBtn.SetActive(false);
			}
			else
			{
				BigBtnTxt.SetText("开始比赛");
				ChangeRoleBtn.SetActive(true);
			}
		}
		// Rounds run from the last slot down to 1; round turn sits at PlayerInfo[turn - 1], so both
		// arrays need at least PlayerInfo.Length entries.
		for (int turn = PlayerInfo.Length; turn >= 1; turn--)
		{
			// A round with no history entry gets the default icons (role 0, Role1) and no state
			// flags.
			if (!PKLogic.m_pIns.PKHistoryInfo.HistoryMap.ContainsKey(turn))
			{
				PlayerInfo[turn - 1].SetIcon(0, turn);
				NPCInfo[turn - 1].SetIcon(PKNPCType.Role1, turn);
				continue;
			}
			int playerRoleType = 0;
			PKNPCType npcType = PKNPCType.Role1;
			// Example with TurnID 2: rounds 4 and 3 show the stored player role and NPC. Round 2
			// shows only its NPC and is marked current. Round 1 takes the history branch if it has
			// an entry, but its flags are all false and it keeps role 0 and Role1.
			if (turn > turnID)
			{
				playerRoleType = PKLogic.m_pIns.PKHistoryInfo.HistoryMap[turn].RoleType;
			}
			if (turn >= turnID)
			{
				npcType = PKLogic.m_pIns.PKHistoryInfo.HistoryMap[turn].NPCType;
			}
			PlayerInfo[turn - 1].SetIcon(playerRoleType, turn, turn == turnID, turn > turnID);
			NPCInfo[turn - 1].SetIcon(npcType, turn, turn > turnID, turn >= turnID, turn == turnID);
		}
		if (_isChampion)
		{
			// Invoke looks the method up by name, so renaming intoChampion breaks the 1.5 s
			// delayed switch without any compile error.
			Invoke("intoChampion", 1.5f);
		}
	}

	private void intoChampion()
	{
		// The champion panel is brought in first, and only then is its static instance
		// initialised.
		UILogic.m_pIns.BringIn(PANEL_NAME.PKCHAMPIONPANEL);
		PKChampingPanel.m_pIns.InitShow();
	}

	private void showChampionAward()
	{
		// With no progress object this returns before the theme refresh, so the award widgets keep
		// their previous state.
		if (PKLogic.m_pIns.PKProgressInfoObj == null)
		{
			return;
		}
		// The turn-change flag is consumed here: it is cleared, the theme is picked again from the
		// room info, and the result is copied into both PKRunningLogic and the progress object so
		// the two agree.
		if (PKLogic.m_pIns.PKProgressInfoObj.TurnIDChange)
		{
			PKLogic.m_pIns.PKProgressInfoObj.TurnIDChange = false;
			pkRoomInfo.RefreshThemeID();
			PKRunningLogic.m_pIns.ThemeID = pkRoomInfo.CurThemeID;
			PKLogic.m_pIns.PKProgressInfoObj.CurThemeID = pkRoomInfo.CurThemeID;
			GoalDesc.SetText(PKLogic.m_pIns.GetThemeInfo(PKRunningLogic.m_pIns.ThemeID).Desc);
		}
		// A negative model ID skips the award row and leaves its widgets as they were.
		if (PKRunningLogic.m_pIns.CurModelID < 0)
		{
			return;
		}
		// Each entry reads "type:amount", and an empty entry marks an unused slot. Non-empty
		// entries index the icon and text arrays directly, so those arrays need at least
		// award.Length slots. Example: "Au:10" with an ExTicket skill whose SkillEV is 5 shows
		// "x15".
		string[] award = PKLogic.m_pIns.GetAward(PKRunningLogic.m_pIns.CurModelID, 1);
		ChampionAwardIcon[0].transform.localPosition = TWOAWARDPOS;
		for (int i = 0; i < award.Length; i++)
		{
			if (award[i] != string.Empty)
			{
				ChampionAwardIcon[i].gameObject.SetActive(true);
				ChampionAwardTxt[i].gameObject.SetActive(true);
				string[] awardParts = award[i].Split(':');
				MailAwardIconTools.m_pIns.SetSprite(ref ChampionAwardIcon[i], awardParts[0].Convert2EnumType<ChipType>());
				ChipType chipType = awardParts[0].Convert2EnumType<ChipType>();
				int amount = int.Parse(awardParts[1]);
				if (RoleRunLogic.m_pIns.IsContainSkillType(SkillType.ExTicket) && (chipType == ChipType.Ag || chipType == ChipType.Au || chipType == ChipType.Cu))
				{
					// SkillEV is truncated to int before it is added; the bonus applies only to
					// Ag, Au and Cu.
					amount += (int)((ExTicket)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.ExTicket)).SkillEV;
				}
				ChampionAwardTxt[i].SetText("x" + amount);
			}
			else if (i < ChampionAwardIcon.Length)
			{
				ChampionAwardIcon[i].gameObject.SetActive(false);
				ChampionAwardTxt[i].gameObject.SetActive(false);
				ChampionAwardIcon[0].transform.localPosition = ONEAWARDPOS;
			}
		}
	}

	/// <summary>
	/// Fragment_ icons and any unknown name share the 59x62 size; only gold and candy get their own
	/// sizes.
	/// </summary>
	private UnityEngine.Vector2 getIconSize(string _iconName)
	{
		if (_iconName.StartsWith("Fragment_"))
		{
			return new UnityEngine.Vector2(59f, 62f);
		}
		if (_iconName.Equals("Icon_Gold"))
		{
			return new UnityEngine.Vector2(53f, 58f);
		}
		if (_iconName.Equals("Icon_Candy"))
		{
			return new UnityEngine.Vector2(46f, 60f);
		}
		return new UnityEngine.Vector2(59f, 62f);
	}

	/// <summary>
	/// The game mode is cleared and the cooldown flag is raised before branching on TurnID; both
	/// branches push this panel so the player can return to it.
	/// </summary>
	public void Invoke_StartPKGame()
	{
		Singleton<GameModeControl>.Instance.LastGameMode = GAME_MODE.NONE;
		TimeLimitActivityColdDown.instance.m_bIsStart = true;
		int turnID = PKRunningLogic.m_pIns.TurnID;
		if (turnID == 4)
		{
			if (!GameRunningData.m_pIns.Is4EgameDT)
			{
				CharacterPanelLogic.m_pIns.PreSeeRoleType = PKLogic.m_pIns.GetThemeInfo(PKRunningLogic.m_pIns.ThemeID).RecommendRole;
			}
			UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
			UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);
		}
		else
		{
			// When Is4EgameDT is true, no role is preselected and the character panel keeps its
			// current choice.
			if (!GameRunningData.m_pIns.Is4EgameDT)
			{
				// Reuses the role stored for round turnID+1; the Dictionary indexer throws
				// KeyNotFoundException if that round has no entry.
				CharacterPanelLogic.m_pIns.PreSeeRoleType = PKLogic.m_pIns.PKHistoryInfo.HistoryMap[turnID + 1].RoleType;
			}
			UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);
			CharacterPanelLogic.m_pIns.Invoke_StartGame();
		}
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	/// <summary>
	/// Same path as the TurnID 4 branch of Invoke_StartPKGame, but without resetting the game mode
	/// or the cooldown flag.
	/// </summary>
	public void Invoke_ChangeRole()
	{
		if (!GameRunningData.m_pIns.Is4EgameDT)
		{
			CharacterPanelLogic.m_pIns.PreSeeRoleType = PKLogic.m_pIns.GetThemeInfo(PKRunningLogic.m_pIns.ThemeID).RecommendRole;
		}
		UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	/// <summary>
	/// The hint is recorded as seen only here, so closing the panel after the hint appeared saves
	/// the flag even if the goal was never clicked.
	/// </summary>
	private void OnDisable()
	{
		if (showThemeFinger)
		{
			showThemeFinger = false;
			FingerAnimObj.SetActive(false);
			LocalInfoLogic.m_pIns.SetInt("HaveForceSeePKTheme", 1);
		}
	}

	public void Invoke_BringLastPanelIn()
	{
		UILogic.m_pIns.BringLastPanelIn();
	}

	/// <summary>
	/// Only hides the finger; showThemeFinger stays true so OnDisable still saves the seen flag.
	/// </summary>
	public void Invoke_ForceClickGoal()
	{
		if (showThemeFinger)
		{
			FingerAnimObj.SetActive(false);
		}
	}
}
