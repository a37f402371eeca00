/// <summary>
/// The boxes bought with real money in the level map (聚宝盒): the small one and the big one.
/// </summary>
public enum BOX_TYPE
{
    SMALL_BOX = 0,
    BIG_BOX = 1,
}
