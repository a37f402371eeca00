/// <summary>
/// A row of CSV/Box: a reward a box can give, how many, and its weight in the draw.
/// </summary>
public class BoxItemInfo
{
    public BoxType BoxType;
    public ChipType ChipType;
    public string Name;
    public int Count;
    public int Weight;
}
