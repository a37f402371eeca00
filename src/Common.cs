/// <summary>
/// Values shared by the run scripts.
/// </summary>
public static class Common
{
    // The physics layer of coins (the first user layer).
    public const int COIN_LAYER = 8;
}
