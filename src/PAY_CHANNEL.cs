/// <summary>
/// The payment channel a build is made for; PC_THREENET is the carriers' (three networks') billing.
/// </summary>
public enum PAY_CHANNEL
{
    PC_NONE,
    PC_THREENET,
}
