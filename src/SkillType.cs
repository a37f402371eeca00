/// <summary>
/// Hero skills the code asks a hero for.
/// </summary>
public enum SkillType
{
    EndlessDash,
    Shield,
    FreeDailyAnswer,
    ExTicket,
}
