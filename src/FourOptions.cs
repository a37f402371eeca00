/// <summary>
/// The four answers of a quiz question; the values start at 1.
/// </summary>
public enum FourOptions
{
    A = 1,
    B = 2,
    C = 3,
    D = 4,
}
