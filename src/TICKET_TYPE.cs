namespace MyTools
{
    /// <summary>
    /// The PK lottery tickets (copper, silver and gold medals), one wheel each.
    /// </summary>
    public enum TICKET_TYPE
    {
        Cu,
        Ag,
        Au,
    }
}
