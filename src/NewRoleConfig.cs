/// <summary>
/// A row of CSV/NewRoleConfig: a hero's settings.
/// </summary>
public class NewRoleConfig
{
    public int RoleType;
    public int MaxLevel;
}
