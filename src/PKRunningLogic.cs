using UnityEngine;

/// <summary>
/// The PK race being run: the theme of the match (its length, road switching and rival speed),
/// the rival runner (PKControl on an object tagged RivalStr) and the race's end into the bracket.
/// </summary>
public class PKRunningLogic
{
	public static PKRunningLogic m_pIns
	{
		get { return Singleton<PKRunningLogic>.Instance; }
	}

	private PKRunningLogic()
	{
	}

	/// <summary>
	/// The theme of the current match (PKLogic.GetThemeInfo).
	/// </summary>
	public int ThemeID { get; set; }

	/// <summary>
	/// The room of the bracket being played, -1 when none.
	/// </summary>
	public int CurModelID
	{
		get { return PKLogic.m_pIns.PKProgressInfoObj != null ? PKLogic.m_pIns.PKProgressInfoObj.CurModelID : -1; }
	}

	/// <summary>
	/// The match to play: 4 the first, 1 the final, 0 after the final is won.
	/// </summary>
	public int TurnID
	{
		get { return PKLogic.m_pIns.PKProgressInfoObj != null ? PKLogic.m_pIns.PKProgressInfoObj.TurnID : 0; }
	}

	/// <summary>
	/// The race's length; the first runner to cover it wins.
	/// </summary>
	public float RoadDistance { get; private set; }

	public PKControl Rival { get; private set; }

	public const string RIVAL_PATH = "Prefabs/NPC/PKRival";

	private bool roadNumChanged;
	private int savedRoadNum;

	/// <summary>
	/// A PK run is set up: the race length from the theme, the rival on the start line across from the hero,
	/// the PK bar, and on the first PK race ever the PK dialog.
	/// </summary>
	public void SetRoadDistance()
	{
		PKLogic.ThemeInfo _theme = PKLogic.m_pIns.GetThemeInfo(ThemeID);
		RoadDistance = _theme.RoadDistance;

		if (Rival == null)
		{
			Rival = Object.Instantiate(Resources.Load<PKControl>(RIVAL_PATH));
			Rival.gameObject.tag = CommonStr.Instance.RivalStr;
		}
		Rival.gameObject.SetActive(true);
		Rival.transform.position = RoleControl.m_pIns.InitSceneStart.position + RoleControl.m_pIns.InitSceneStart.right * Rival.SideOffset;
		PKProgressbar.m_pIns.PKInit(RoadDistance);
		Rival.Init(_theme.RivalSpeedRate);

		if (LocalInfoLogic.m_pIns.GetInt("HaveSeePKTutorial", 0) == 0)
		{
			LocalInfoLogic.m_pIns.SetInt("HaveSeePKTutorial", 1);
			PKTutorialDialogManager.m_pIns.TutorialDialogLogic(0);
		}
	}

	/// <summary>
	/// The theme sets after how many road pieces the scene changes; the number in force before is
	/// kept for RestoreRoadNum2Change.
	/// </summary>
	public void SetRoadNum2Change()
	{
		if (!roadNumChanged)
		{
			savedRoadNum = SceneBuilder.RoadNumberToChange;
			roadNumChanged = true;
		}
		SceneBuilder.RoadNumberToChange = PKLogic.m_pIns.GetThemeInfo(ThemeID).RoadNum2Change;
	}

	/// <summary>
	/// A run that is no PK run puts back the number a PK run changed; an unchanged one is left as
	/// it is (championship runs set their own).
	/// </summary>
	public void RestoreRoadNum2Change()
	{
		if (roadNumChanged)
		{
			SceneBuilder.RoadNumberToChange = savedRoadNum;
			roadNumChanged = false;
		}
	}

	public bool IsPlayerWin(PKEND_TYPE _endType)
	{
		return _endType == PKEND_TYPE.PlayerArrive || _endType == PKEND_TYPE.RivalDeath;
	}

	/// <summary>
	/// The rival ended the race (someone arrived, or its HP is gone): the run ends as a PK end.
	/// </summary>
	public void EndRace(PKEND_TYPE _endType)
	{
		// The death type is read only for the hero's own death.
		GameUIController.m_pIns.EnterDeath(DEATH_TYPE.OBSTACLE, _endType);
	}

	/// <summary>
	/// The PK run is over: the rival leaves and the match goes into the bracket. Returns whether
	/// the player is now champion.
	/// </summary>
	public bool PKGameOver(bool _win)
	{
		Rival.gameObject.SetActive(false);
		return PKLogic.m_pIns.FinishTurn(_win);
	}
}
