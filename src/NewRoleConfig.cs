/// <summary>
/// A row of CSV/NewRoleConfig: a hero's settings. RoleChip is the chip that unlocks the hero and
/// ChipCountNeed how many of it it takes (WHEEL_CONTI_NATION and 0 for a hero not unlocked by chips).
/// </summary>
public class NewRoleConfig
{
    public int RoleType;
    public int MaxLevel;
    public string RoleName;
    public StudyItemType RoleChip;
    public int ChipCountNeed;
}
