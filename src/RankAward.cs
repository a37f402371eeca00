/// <summary>
/// What passing one place of the rank ladder pays: coins, candies (gems) and a count of one chip.
/// </summary>
public class RankAward
{
    public int Coin;
    public int Gem;
    public ChipInfo ChipObj;

    public RankAward(int _coin, int _gem, ChipType _chipType, int _chipCount)
    {
        Coin = _coin;
        Gem = _gem;
        ChipObj = new ChipInfo(_chipType, _chipCount);
    }

    /// <summary>
    /// A chip and its count.
    /// </summary>
    public class ChipInfo
    {
        public ChipType CType;
        public int CCount;

        public ChipInfo(ChipType _type, int _count)
        {
            CType = _type;
            CCount = _count;
        }
    }
}
