/// <summary>
/// A row of CSV/Cloth: one hero outfit, its hero (by HeroType name) and suit number (1 to 5), its
/// name, description, grade letter (ClothStart: B, A, S) and price.
/// </summary>
public class Cloth
{
    public ChipType ClothType;
    public string RoleTypeName;
    public int SuitIndex;
    public string ClothName;
    public string ClothDesc;
    public string ClothStart;
    public CURRENCY_TYPE PriceType;
    public int PriceValue;
}
