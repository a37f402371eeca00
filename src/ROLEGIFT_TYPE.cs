/// <summary>
/// Which hero gift a server gift state is for; the server names it by number ("giftid").
/// </summary>
public enum ROLEGIFT_TYPE
{
    // The offer when gems run short (outfit or hero bought with gems).
    GEM_BUY = 0,
    VIP = 1,
    // The Mr Right (BHFather), goddess (BHMother) and iron-face (IronFaceMan) hero packs.
    MR_RIGHT = 2,
    GODDESS = 3,
    IRON_FACE = 4,
}
