/*
 * Public methods take string messages and log them. The web message is forwarded to one registered
 * MonoBehaviour method via SendMessage, and movie messages become a playing flag plus static start
 * and end events. Start publishes the instance and keeps it across scene loads.
 */
using UnityEngine;

public class PGIOSManager : MonoBehaviour
{
    public delegate void EventResultNoParam();
    static public event EventResultNoParam OnMoviePlayStart;
    static public event EventResultNoParam OnMoviePlayEnd;

    static public PGIOSManager mIns;
    static private MonoBehaviour callback_target;
    static private string callback_method = string.Empty;

    public bool isMoviePlaying = false;

    void Start()
    {
        mIns = this;
        Object.DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Stores a single target and method; a later call replaces the previous registration.
    /// </summary>
    static public void RegistCallback(MonoBehaviour _target, string _method)
    {
        callback_target = _target;
        callback_method = _method;
    }

    public void OnXcodeConfig(string _msg)
    {
        MyDebug.Log(name + " OnXcodeConfig: " + _msg);

    }

    public void OnXcodeWeb2Unity(string _msg)
    {
        MyDebug.Log(name + " OnXcodeWeb2Unity():");

        // An empty method name counts as unregistered, the same as a missing target.
        if (callback_target != null && callback_method != string.Empty)
        {
            callback_target.SendMessage(callback_method, _msg);
        }
        else
        {
            Debug.Log(name + " callback_target or callback_method is null.");
        }

    }

    public void OnXcodeReview2Unity(string _msg)
    {
        MyDebug.Log(name + " OnXcodeReview2Unity():" + _msg);
    }

    public void OnXcodePlayMovie2Unity(string _msg)
    {
        MyDebug.Log(name + " OnXcodePlayMovie2Unity():" + _msg);
        // Any message not starting with START, including an empty one, is treated as the movie
        // ending.
        if (_msg.StartsWith("START"))
        {
            isMoviePlaying = true;
            if (OnMoviePlayStart != null)
            {
                OnMoviePlayStart();
            }
        }
        else
        {
            isMoviePlaying = false;
            if (OnMoviePlayEnd != null)
            {
                OnMoviePlayEnd();
            }
        }
    }
}
