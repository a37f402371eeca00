/// <summary>
/// The server database a build talks to: DEV is the test database, PRD the live one.
/// </summary>
public enum DB_ENV
{
    DEV,
    PRD,
}
