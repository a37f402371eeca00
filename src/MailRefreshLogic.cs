using System;
using LitJson;
using UnityEngine;

/// <summary>
/// Fetches the registered player's mail into MailManager: at start and when the mail panel opens,
/// and in the background when the main menu shows, to refresh its new-mail badge.
/// </summary>
public class MailRefreshLogic : IMailRefresh
{
    public void RefreshMail()
    {
        Singleton<ServerLogic>.Instance.GetMail(onSuccess, onFail);
    }

    /// <summary>
    /// Mail needs a registered account; _callback runs once the mail is in.
    /// </summary>
    public void RefreshBGMail(Action _callback)
    {
        if (!UserAccount.Instance.IsRegisted)
        {
            return;
        }
        Singleton<ServerLogic>.Instance.GetMail((_reply) =>
        {
            onSuccess(_reply);
            _callback();
        }, onFail);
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
