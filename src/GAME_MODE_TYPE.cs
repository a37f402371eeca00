/// <summary>
/// A set of game modes as bit flags (a rank season names the modes it counts).
/// </summary>
[System.Flags]
public enum GAME_MODE_TYPE
{
    RANK_MODE = 1,
    LEVEL_MODE = 2,
    ENDLESS_MODE = 4,
    PK_MODE = 8,
    QINZI_MODE = 16,
}
