/// <summary>
/// The setting of a level's scene.
/// </summary>
public enum SceneType
{
    Normal,
    Sea,
    OutSpace,
}
