/// <summary>
/// Display languages; the values 0 and 1 are set explicitly.
/// </summary>
public enum LANGUAGE_TYPE
{
    CHINESE = 0,
    ENGLISH = 1,
}
