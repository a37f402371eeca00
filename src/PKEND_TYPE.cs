/// <summary>
/// Why a PK run ended.
/// </summary>
public enum PKEND_TYPE
{
    PlayerDeath,
    // the race reached its end: the player first (a win) or the rival first (a loss)
    PlayerArrive,
    RivalArrive,
    // the rival's HP was beaten down by thrown weapons (a win)
    RivalDeath,
}
