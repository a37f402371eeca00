using System.Collections.Generic;

/// <summary>
/// A PK room (model 1..4) and the theme of its current match, drawn from the room's themes.
/// </summary>
public class PKRoomInfo
{
	public int ModelID { get; private set; }
	public int CurThemeID { get; private set; }

	public PKRoomInfo(int _modelID)
	{
		ModelID = _modelID;
		RefreshThemeID();
	}

	public PKRoomInfo(int _modelID, int _themeID)
	{
		ModelID = _modelID;
		CurThemeID = _themeID;
	}

	/// <summary>
	/// Draws the next match's theme; another one than the current while the room has more.
	/// </summary>
	public void RefreshThemeID()
	{
		List<int> _ids = new List<int>(PKLogic.m_pIns.GetThemeIDs(ModelID));
		if (_ids.Count > 1)
		{
			_ids.Remove(CurThemeID);
		}
		CurThemeID = _ids[UnityEngine.Random.Range(0, _ids.Count)];
	}
}
