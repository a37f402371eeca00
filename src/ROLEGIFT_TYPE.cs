/// <summary>
/// Which hero gift a server gift state is for; the server names it by number ("giftid").
/// </summary>
public enum ROLEGIFT_TYPE
{
}
