/// <summary>
/// A row of CSV/VIP: one VIP tier and its perks (rates as fractions: 0.1 is +10%).
/// </summary>
public class Vip
{
    public int CurVipLevel;
    public float UPCoinRate4Show;
    public float PropExTimeLongRate4Show;
    public int ReviveFreeCount;
    public int PKFreeCount;
}
