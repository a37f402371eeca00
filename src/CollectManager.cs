using UnityEngine;

/// <summary>
/// Play statistics for the publisher's collection service; each report goes to the log.
/// </summary>
public class CollectManager
{
    private CollectManager() { }

    /// <summary>
    /// The player the reports are about: the account's UID (empty before registration).
    /// </summary>
    public string UserID { get; private set; }

    public void UserIdInit(string _uid)
    {
        UserID = _uid;
        Debug.Log("Collect UserIdInit:\t" + _uid);
    }
}
