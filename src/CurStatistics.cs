/// <summary>
/// The current run's figures (gold, gems, score, distance, kills, revives). They are the same
/// figures as SingleStatistics, under the name the run uses; each setter raises its change event.
/// </summary>
public class CurStatistics : SingleStatistics
{
}
