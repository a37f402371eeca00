/// <summary>
/// The VIP perk a VIP tip describes.
/// </summary>
public enum VipBuffType
{
    Normal,
    CoinAddition,
    AwardGift,
    PropExTime,
    Relive,
    PkFree,
}
