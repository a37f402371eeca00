/// <summary>
/// Stores the current and previous game mode in plain fields with no validation, and each
/// IsIn...Mode check compares only the current mode with one GAME_MODE value. InitPanelLogic
/// reaches it through Singleton&lt;GameModeControl&gt;.Instance and sets both modes to NONE.
/// </summary>
public class GameModeControl
{
	private GameModeControl()
	{
	}


	public GAME_MODE LastGameMode
	{
		get
		{
			return lastGameMode;
		}
		set
		{
			lastGameMode = value;
		}
	}


	public GAME_MODE CurGameMode
	{
		get
		{
			return curGameMode;
		}
		set
		{
			curGameMode = value;
		}
	}


	public bool IsInRankMode()
	{
		return CurGameMode == GAME_MODE.RANK_MODE;
	}


	public bool IsInLevelMode()
	{
		return CurGameMode == GAME_MODE.LEVEL_MODE;
	}


	public bool IsInEndlessMode()
	{
		return CurGameMode == GAME_MODE.ENDLESS_MODE;
	}


	public bool IsInPKMode()
	{
		return CurGameMode == GAME_MODE.PK_MODE;
	}


	public bool IsInQinZiMode()
	{
		return CurGameMode == GAME_MODE.QINZI_MODE;
	}


	private GAME_MODE lastGameMode;
	private GAME_MODE curGameMode;
}
