/// <summary>
/// The two currencies: GEM (candy) and GOLD (coins). COIN is the same currency as GOLD under the
/// name some prices use.
/// </summary>
public enum CURRENCY_TYPE
{
    GEM = 0,
    GOLD = 1,
    COIN = GOLD,
}
