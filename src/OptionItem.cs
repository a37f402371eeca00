/// <summary>
/// The tabs of the powerups shop.
/// </summary>
public enum OptionItem
{
    Prop,
    Gold,
    Candy,
    Package,
}
