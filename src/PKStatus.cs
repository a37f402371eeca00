/// <summary>
/// State shown for a PK contestant.
/// </summary>
public enum PKStatus
{
    Revive,
    Run,
}
