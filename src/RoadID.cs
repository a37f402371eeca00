/// <summary>
/// The track pieces a run is built from; RoadID_None marks an empty slot.
/// </summary>
public enum RoadID
{
    RoadID_None = 0,
}
