using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The PK bracket. A room (model 1..4) is played as four matches against NPC rivals, turn 4 (the
/// first match) down to turn 1 (the final); winning the final makes the champion. Holds the
/// bracket (PKProgressInfoObj, PKHistoryInfo, kept in storage), the match themes (CSV/PKTheme)
/// and the awards by final place (CSV/PKAward, entries "chipType:amount").
/// </summary>
public class PKLogic
{
	public const int FIRST_TURN = 4;

	public static PKLogic m_pIns
	{
		get { return Singleton<PKLogic>.Instance; }
	}

	private PKLogic()
	{
		loadProgress();
	}

	public class ProgressInfo
	{
		public int CurModelID;
		public int TurnID;
		// set when the turn moved on, so the bracket draws a new theme
		public bool TurnIDChange;

		private int curThemeID;
		// the bracket draws it; kept in storage as it is set
		public int CurThemeID
		{
			get { return curThemeID; }
			set
			{
				curThemeID = value;
				LocalInfoLogic.m_pIns.SetInt("PKThemeID", value);
			}
		}
	}

	public class HistoryItem
	{
		// the hero the player won this round with, 0 before it is played
		public int RoleType;
		public PKNPCType NPCType;
	}

	public class HistoryInfo
	{
		// round (turn) -> who ran it
		public IDictionary<int, HistoryItem> HistoryMap = new Dictionary<int, HistoryItem>();
	}

	public class ThemeInfo
	{
		public int ThemeID;
		public int ModelID;
		public string Desc;
		public int RecommendRole;
		public float RoadDistance;
		public int RoadNum2Change;
		public float RivalSpeedRate;
	}

	public class AwardInfo
	{
		public int ModelID;
		public int Rank;
		public string Award;
	}

	/// <summary>
	/// The bracket being played, null when none. After the final is won it stays, at turn 0, for
	/// the bracket and champion views until a new bracket starts (it is no longer stored).
	/// </summary>
	public ProgressInfo PKProgressInfoObj { get; private set; }
	public HistoryInfo PKHistoryInfo { get; private set; }
	public PKRoomInfo CurRoomInfo { get; private set; }

	private IDictionary<int, ThemeInfo> themeMap;
	private IDictionary<int, ThemeInfo> ThemeMap
	{
		get
		{
			if (themeMap == null)
			{
				themeMap = new Dictionary<int, ThemeInfo>();
				foreach (ThemeInfo _theme in CSVTools.LoadAndAnalyse<ThemeInfo>("CSV/PKTheme"))
				{
					themeMap.Add(_theme.ThemeID, _theme);
				}
			}
			return themeMap;
		}
	}

	private IList<AwardInfo> awardLst;
	private IList<AwardInfo> AwardLst
	{
		get
		{
			if (awardLst == null)
			{
				awardLst = CSVTools.LoadAndAnalyse<AwardInfo>("CSV/PKAward");
			}
			return awardLst;
		}
	}

	public ThemeInfo GetThemeInfo(int _themeID)
	{
		return ThemeMap[_themeID];
	}

	/// <summary>
	/// The themes a room's matches are drawn from.
	/// </summary>
	public IList<int> GetThemeIDs(int _modelID)
	{
		List<int> _ids = new List<int>();
		foreach (ThemeInfo _theme in ThemeMap.Values)
		{
			if (_theme.ModelID == _modelID)
			{
				_ids.Add(_theme.ThemeID);
			}
		}
		return _ids;
	}

	/// <summary>
	/// The award entries of a final place in a room ("Au:1", ...); a trailing ';' gives an empty
	/// entry. No entries for a place without award.
	/// </summary>
	public string[] GetAward(int _modelID, int _rank)
	{
		foreach (AwardInfo _award in AwardLst)
		{
			if (_award.ModelID == _modelID && _award.Rank == _rank)
			{
				return _award.Award.Split(';');
			}
		}
		return new string[0];
	}

	/// <summary>
	/// A hero with the ExTicket skill gets SkillEV more of each PK ticket (Cu, Ag, Au).
	/// </summary>
	public string[] CorrectAward(string[] _awards)
	{
		int _ex = exTicketValue();
		string[] _result = new string[_awards.Length];
		for (int i = 0; i < _awards.Length; i++)
		{
			_result[i] = _awards[i];
			string[] _pair = _awards[i].Split(':');
			if (_ex != 0 && _pair.Length == 2 && isTicket(_pair[0].Convert2EnumType<ChipType>()))
			{
				_result[i] = _pair[0] + ":" + (int.Parse(_pair[1]) + _ex);
			}
		}
		return _result;
	}

	public IDictionary<ChipType, int> CorrectAward(IDictionary<ChipType, int> _awardMap)
	{
		int _ex = exTicketValue();
		IDictionary<ChipType, int> _result = new Dictionary<ChipType, int>();
		foreach (KeyValuePair<ChipType, int> _pair in _awardMap)
		{
			_result.Add(_pair.Key, isTicket(_pair.Key) ? _pair.Value + _ex : _pair.Value);
		}
		return _result;
	}

	private int exTicketValue()
	{
		if (!RoleRunLogic.m_pIns.IsContainSkillType(SkillType.ExTicket))
		{
			return 0;
		}
		return (int)((ExTicket)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.ExTicket)).SkillEV;
	}

	private bool isTicket(ChipType _type)
	{
		return _type == ChipType.Cu || _type == ChipType.Ag || _type == ChipType.Au;
	}

	/// <summary>
	/// A new bracket in a room: turn 4, a rival drawn for every round, a first theme.
	/// </summary>
	public PKRoomInfo EnterRoom(int _modelID)
	{
		PKProgressInfoObj = new ProgressInfo();
		PKProgressInfoObj.CurModelID = _modelID;
		PKProgressInfoObj.TurnID = FIRST_TURN;
		PKProgressInfoObj.TurnIDChange = true;

		PKHistoryInfo = new HistoryInfo();
		Array _npcTypes = Enum.GetValues(typeof(PKNPCType));
		for (int _turn = 1; _turn <= FIRST_TURN; _turn++)
		{
			HistoryItem _item = new HistoryItem();
			_item.NPCType = (PKNPCType)_npcTypes.GetValue(UnityEngine.Random.Range(0, _npcTypes.Length));
			PKHistoryInfo.HistoryMap[_turn] = _item;
		}

		CurRoomInfo = new PKRoomInfo(_modelID);
		PKProgressInfoObj.CurThemeID = CurRoomInfo.CurThemeID;
		PKRunningLogic.m_pIns.ThemeID = CurRoomInfo.CurThemeID;
		saveProgress();
		return CurRoomInfo;
	}

	/// <summary>
	/// The current match is over. A win records the hero and moves to the next turn; the final's
	/// win makes the champion (first-place award) and ends the bracket. A loss ends the bracket with
	/// the award of the place reached (losing the final is second). Returns whether the player is
	/// now champion.
	/// </summary>
	public bool FinishTurn(bool _win)
	{
		int _model = PKProgressInfoObj.CurModelID;
		int _turn = PKProgressInfoObj.TurnID;
		if (_win)
		{
			PKHistoryInfo.HistoryMap[_turn].RoleType = GameRunningData.m_pIns.CurHeroType;
			PKProgressInfoObj.TurnID = _turn - 1;
			if (_turn == 1)
			{
				acceptAward(GetAward(_model, 1));
				clearProgress();
				return true;
			}
			PKProgressInfoObj.TurnIDChange = true;
			saveProgress();
			return false;
		}

		acceptAward(GetAward(_model, _turn + 1));
		PKProgressInfoObj = null;
		clearProgress();
		return false;
	}

	private void acceptAward(string[] _awards)
	{
		string[] _corrected = CorrectAward(_awards);
		for (int i = 0; i < _corrected.Length; i++)
		{
			string[] _pair = _corrected[i].Split(':');
			if (_pair.Length == 2)
			{
				GameRunningData.m_pIns.AcceptReward(_pair[0].Convert2EnumType<ChipType>(), int.Parse(_pair[1]));
			}
		}
	}

#region storage
	// "PKModelID" 0 means no bracket; "PKHistory" is "role:npc" for rounds 1..4, ';'-separated.
	private void saveProgress()
	{
		LocalInfoLogic.m_pIns.SetInt("PKModelID", PKProgressInfoObj.CurModelID);
		LocalInfoLogic.m_pIns.SetInt("PKTurnID", PKProgressInfoObj.TurnID);
		string _history = string.Empty;
		for (int _turn = 1; _turn <= FIRST_TURN; _turn++)
		{
			HistoryItem _item = PKHistoryInfo.HistoryMap[_turn];
			_history += (_turn > 1 ? ";" : string.Empty) + _item.RoleType + ":" + (int)_item.NPCType;
		}
		LocalInfoLogic.m_pIns.SetString("PKHistory", _history);
	}

	private void clearProgress()
	{
		LocalInfoLogic.m_pIns.SetInt("PKModelID", 0);
	}

	private void loadProgress()
	{
		PKHistoryInfo = new HistoryInfo();
		int _model = LocalInfoLogic.m_pIns.GetInt("PKModelID", 0);
		if (_model <= 0)
		{
			return;
		}

		PKProgressInfoObj = new ProgressInfo();
		PKProgressInfoObj.CurModelID = _model;
		PKProgressInfoObj.TurnID = LocalInfoLogic.m_pIns.GetInt("PKTurnID", FIRST_TURN);
		PKProgressInfoObj.CurThemeID = LocalInfoLogic.m_pIns.GetInt("PKThemeID", 0);

		string[] _rounds = LocalInfoLogic.m_pIns.GetString("PKHistory", string.Empty).Split(';');
		for (int i = 0; i < _rounds.Length; i++)
		{
			string[] _pair = _rounds[i].Split(':');
			if (_pair.Length == 2)
			{
				HistoryItem _item = new HistoryItem();
				_item.RoleType = int.Parse(_pair[0]);
				_item.NPCType = (PKNPCType)int.Parse(_pair[1]);
				PKHistoryInfo.HistoryMap[i + 1] = _item;
			}
		}

		CurRoomInfo = new PKRoomInfo(_model, PKProgressInfoObj.CurThemeID);
		PKRunningLogic.m_pIns.ThemeID = PKProgressInfoObj.CurThemeID;
	}
#endregion
}
