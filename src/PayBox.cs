using System.Collections.Generic;

/// <summary>
/// A box of the level map that is bought with real money: its kind and what it holds.
/// </summary>
public class PayBox
{
    public BOX_TYPE BoxType { get; private set; }

    /// <summary>
    /// The box's rewards and their counts.
    /// </summary>
    public IDictionary<ChipType, int> AwardMap { get; private set; }

    public PayBox(BOX_TYPE _boxType, IDictionary<ChipType, int> _awardMap)
    {
        BoxType = _boxType;
        AwardMap = _awardMap;
    }
}
