namespace MyTools
{
    /// <summary>
    /// The server clock: tells its subscribers each time a request for the server time succeeds
    /// (with the time as the first string) or fails.
    /// </summary>
    public static class ServerTime
    {
        public static event System.Action<string[]> OnGetServerTimeSuccess;
        public static event System.Action<string[]> OnGetServerTimeFailed;
    }
}
