/// <summary>
/// The kind of track section: walled street, high (sea) road, low (beach) road and snow road.
/// </summary>
public enum RoadShapeType
{
    ROAD_WALL,
    ROAD_HIGH,
    ROAD_LOW,
    ROAD_SNOW,
}
