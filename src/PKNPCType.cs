/// <summary>
/// The look of a PK opponent in the bracket.
/// </summary>
public enum PKNPCType
{
    Role1 = 1,
}
