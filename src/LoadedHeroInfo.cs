/// <summary>
/// A hero as the game has loaded it: its settings (CSV/NewRoleConfig) and the player's state of it.
/// </summary>
public class LoadedHeroInfo
{
    public NewRoleConfig RoleConfig { get; private set; }
    public RoleRunningInfo RoleRunningInfoObj { get; private set; }

    public LoadedHeroInfo(NewRoleConfig _roleConfig, RoleRunningInfo _roleRunningInfo)
    {
        RoleConfig = _roleConfig;
        RoleRunningInfoObj = _roleRunningInfo;
    }
}
