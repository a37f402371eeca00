/// <summary>
/// The build's identity: version, channel and the key its server requests are signed with.
/// </summary>
public class ProjectDataManager : IProjectInfo
{
    private ProjectDataManager() {}

    public string VersionName { get { return "2.0"; } }
    public int VersionCode { get { return 20; } }
    public string ChannelID { get { return "0"; } }
    public string IDG { get { return "runner"; } }
    public string KEY { get { return "runner-sign-key"; } }
    public DB_ENV DBEnv { get { return DB_ENV.PRD; } }
    public string MobileType { get { return "android"; } }
    // Sold through the carriers' SDK (PGIAPManager.payInfo is a PayThreeNet).
    public PAY_CHANNEL PayChannel { get { return PAY_CHANNEL.PC_THREENET; } }
}
