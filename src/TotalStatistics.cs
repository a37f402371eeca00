using System;

/// <summary>
/// The player's lifetime figures, summed over all runs, and the number of runs. Each setter raises
/// its change event with the new value.
/// </summary>
public class TotalStatistics : SingleStatistics
{
    public event Action<int> OnGamePlayCountChangeEvent;

    private int gamePlayCount;

    public int GamePlayCount { get { return gamePlayCount; } set { gamePlayCount = value; if (OnGamePlayCountChangeEvent != null) OnGamePlayCountChangeEvent(value); } }
}
