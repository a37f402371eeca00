/// <summary>
/// The billing the server sets for gift offers (a number in its reply); UNKNOWN (0) turns an offer off.
/// </summary>
public enum BILLING_TYPE
{
    UNKNOWN = 0,
    HIGH_BILLING = 1,
    SMALL_BILLING = 2,
}
