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

    /// <summary>
    /// The mails (mail_id, title, content, award_type, award_count, time, state) as fetched.
    /// </summary>
    public JsonData MailLst { get; private set; }

    /// <summary>
    /// Raised when a fetch brings the mail in.
    /// </summary>
    public event System.Action OnMailInit;

    public void Init(JsonData _mailList)
    {
        MailLst = _mailList;
        MailNewCount = 0;
        for (int i = 0; i < _mailList.Count; i++)
        {
            if (int.Parse(_mailList[i]["state"].ToString()) == 0)
                MailNewCount++;
        }
        if (OnMailInit != null)
            OnMailInit();
    }
}
