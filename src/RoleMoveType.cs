/// <summary>
/// How the hero moves along the track.
/// </summary>
public enum RoleMoveType
{
    Foward,
}
