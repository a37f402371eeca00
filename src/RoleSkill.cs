/// <summary>
/// A row of CSV/RoleSkill: a hero's skill and its value (SkillEV: extra answers a day, extra PK
/// tickets, ...). Skills with their own class (ExTicket) derive from it.
/// </summary>
public class RoleSkill
{
    public int RoleType;
    public SkillType SkillType;
    public float SkillEV;
}
