/// <summary>
/// The plush figures that ride holder obstacles; NONE is no figure.
/// </summary>
public enum BaoZhenType
{
    NONE,
    BaiduBear,
    Candy,
    HelloKitty,
    Panda,
}
