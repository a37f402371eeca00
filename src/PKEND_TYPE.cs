/// <summary>
/// Why a PK run ended.
/// </summary>
public enum PKEND_TYPE
{
    PlayerDeath,
}
