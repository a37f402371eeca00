using System.Collections.Generic;

/// <summary>
/// What one kind of box holds: its rewards by ChipType.
/// </summary>
public class BoxConfig
{
    public IDictionary<ChipType, BoxItemInfo> BoxInfoMap { get; private set; } = new Dictionary<ChipType, BoxItemInfo>();
}
