namespace MyTools
{
    /// <summary>
    /// The server clock: tells its subscribers each time a request for the server time succeeds
    /// (with the time as the first string) or fails.
    /// </summary>
    public static class ServerTime
    {
        const string TimePath = "server_time.php";

        public static event System.Action<string[]> OnGetServerTimeSuccess;
        public static event System.Action<string[]> OnGetServerTimeFailed;

        /// <summary>
        /// Asks the server for its local time ("yyyy-MM-dd HH:mm:ss.fff"); the reply is passed on split
        /// at '|', an error as the one string.
        /// </summary>
        public static void GetServerTime()
        {
            ServerLogic logic = Singleton<ServerLogic>.Instance;
            logic.Post(TimePath, _reply =>
            {
                if (OnGetServerTimeSuccess != null) OnGetServerTimeSuccess(_reply.Split('|'));
            }, _error =>
            {
                if (OnGetServerTimeFailed != null) OnGetServerTimeFailed(new string[] { _error });
            }, "idg", logic.IDG);
        }
    }
}
