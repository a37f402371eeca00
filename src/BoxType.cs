/// <summary>
/// The kinds of reward box BoxManager draws from.
/// </summary>
public enum BoxType
{
    A, B, C, D, E, F, G, H, I, J,
}
