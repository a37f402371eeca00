using UnityEngine;

/// <summary>
/// One runner's place in the PK bracket (a player or a rival slot of a round): the head icon, the
/// round's name, and marks for the current match and for a match decided.
/// </summary>
public class PKTreeRoleInfo : MonoBehaviour
{
	public UISprite Icon;
	public UILabel TurnTxt;
	public GameObject CurMarkObj;
	public GameObject ResultMarkObj;

	// round 1 is the final
	private static readonly string[] TURN_NAMES = { "决赛", "半决赛", "四分之一决赛", "八分之一决赛" };

	/// <summary>
	/// The player's slot of round _turn: the hero that won it (0 before it is won), whether it is
	/// the match to play next and whether it was won.
	/// </summary>
	public void SetIcon(int _roleType, int _turn, bool _isCur = false, bool _isWin = false)
	{
		Icon.spriteName = IconTool.GetRoleIconName(_roleType, "Head_Unknown");
		show(_turn, _isCur, _isWin);
	}

	/// <summary>
	/// The rival's slot of round _turn: its look once shown (the current and the beaten rivals),
	/// whether it was beaten and whether it is the next match's rival.
	/// </summary>
	public void SetIcon(PKNPCType _npcType, int _turn, bool _isLose = false, bool _isShow = false, bool _isCur = false)
	{
		Icon.spriteName = _isShow ? "Head_PKNPC" + (int)_npcType : "Head_Unknown";
		show(_turn, _isCur, _isLose);
	}

	private void show(int _turn, bool _isCur, bool _isDecided)
	{
		TurnTxt.SetText(TURN_NAMES[_turn - 1]);
		CurMarkObj.SetActive(_isCur);
		ResultMarkObj.SetActive(_isDecided);
	}
}
