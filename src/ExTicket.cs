/// <summary>
/// The hero skill that adds PK tickets: a PK award gives SkillEV (its RoleSkill value) more of each
/// Cu, Ag and Au ticket (PKLogic.CorrectAward, and the champion award the bracket shows).
/// </summary>
public class ExTicket : RoleSkill
{
}
