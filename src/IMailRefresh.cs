/// <summary>
/// Fetches the player's mail.
/// </summary>
public interface IMailRefresh
{
    void RefreshMail();
}
