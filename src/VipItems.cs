/// <summary>
/// A row of CSV/VIP_Items: one item of a VIP tier's award (Index is the tier's level).
/// </summary>
public class VipItems
{
    public int Index;
    public ChipType ItemType;
    public int ItemCount;
}
