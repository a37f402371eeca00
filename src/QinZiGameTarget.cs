/// <summary>
/// The goal of a parent-child match.
/// </summary>
public enum QinZiGameTarget
{
    HIGHERSCORE,
    MORECOINS,
    MOREFRUIT,
    MOREMONSTER,
    MORENUMBER,
}
