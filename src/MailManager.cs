using LitJson;

/// <summary>
/// The player's mail as last fetched.
/// </summary>
public class MailManager
{
    private MailManager() { }

    /// <summary>
    /// Mails whose award is not yet taken (state 0).
    /// </summary>
    public int MailNewCount { get; private set; }

    public void Init(JsonData _mailList)
    {
        MailNewCount = 0;
        for (int i = 0; i < _mailList.Count; i++)
        {
            if (int.Parse(_mailList[i]["state"].ToString()) == 0)
                MailNewCount++;
        }
    }
}
