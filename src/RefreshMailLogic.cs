using LitJson;
using UnityEngine;

/// <summary>
/// Fetches the registered player's mail into MailManager.
/// </summary>
public class RefreshMailLogic : IMailRefresh
{
    public void RefreshMail()
    {
        Singleton<ServerLogic>.Instance.GetMail(onSuccess, onFail);
    }

    void onSuccess(string _reply)
    {
        JsonData json = JsonMapper.ToObject(_reply.Split('|')[1]);
        Singleton<MailManager>.Instance.Init(json["mail_list"]);
    }

    void onFail(string _error)
    {
        Debug.LogError("RefreshMail fail:\t" + _error);
    }
}
