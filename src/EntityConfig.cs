/// <summary>
/// A row of CSV/EntityConfig: a real-world prize that chips can be exchanged for.
/// </summary>
public class EntityConfig
{
    public ChipType EntityType;
}
