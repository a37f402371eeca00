/// <summary>
/// The offer strategy the server sets for a gift (the "state" of a hero gift): None or one of the
/// strategies A, B, C and X.
/// </summary>
public enum GIFT_STATE_TYPE
{
    None = 0,
    A = 1,
    B = 2,
    C = 3,
    X = 4,
}
