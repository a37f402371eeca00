/// <summary>
/// Difficulty of the ranked track pools, from the first rounds to the last.
/// </summary>
public enum RoadHardLevel
{
    ROAD_SIMPLE,
    ROAD_NORMAL,
    ROAD_HARD,
    ROAD_VERYHARD,
}
