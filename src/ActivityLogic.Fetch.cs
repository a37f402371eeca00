using System;
using UnityEngine;

/// <summary>
/// The request part of ActivityLogic: the timed-event config from the server.
/// </summary>
public partial class ActivityLogic
{
    const string ConfigPath = "activity_config.php";

    /// <summary>
    /// Hands the signed config URL to the request function; its reply goes to onSuccess, an error
    /// to onFail. The view gets the activity's changes from then on.
    /// </summary>
    void fetchInfo(string _idg, string _key, string _channelID, string _versionName, string _mobileType, DB_ENV _dbEnv,
        Action<string, Action<string>, Action<string>> _requestServerFunc, IActivityView _activityView)
    {
        activityView = _activityView;
        string[] fields = { "idg", _idg, "channel", _channelID, "version", _versionName, "mobile", _mobileType, "env", _dbEnv.ToString() };
        string query = string.Empty, values = string.Empty;
        for (int i = 0; i < fields.Length; i += 2)
        {
            query += fields[i] + "=" + WWW.EscapeURL(fields[i + 1]) + "&";
            values += fields[i + 1];
        }
        url = Singleton<ServerLogic>.Instance.Url + ConfigPath + "?" + query + "sign=" + ServerCommon.Md5Sum(values + _key);
        _requestServerFunc(url, onSuccess, onFail);
    }
}
