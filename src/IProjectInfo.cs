/// <summary>
/// The build's identity that server requests carry.
/// </summary>
public interface IProjectInfo
{
    string IDG { get; }
    string KEY { get; }
    string ChannelID { get; }
    string VersionName { get; }
    string MobileType { get; }
    DB_ENV DBEnv { get; }
}
