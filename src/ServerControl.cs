using System;
using UnityEngine;
using MyTools;

/// <summary>
/// Scene script that connects the game to its server: at start it asks for the server clock, the
/// control switches and the online data; later ReCheckVersion asks for the switches again. While
/// it runs, the server clock ticks on and the funny-rank season is watched.
/// </summary>
public class ServerControl : MonoBehaviour
{
    const string ControlPath = "server_control.php";

    public static ServerControl m_pIns = null;

    public static event Action<string[]> OnConnectionSuccess;
    public static event Action<string[]> OnConnectionFailed;
    public static event Action<ServerInfo> OnGetServerControlInfoSuccess;
    public static event Action OnGetServerControlInfoFailed;

    private ServerLogicClient serverLogicClient = new ServerLogicClient();

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Replies come back in the order asked. The clock goes last: its first reply of a day resets
    /// the PK draws from the wheels, which the PK info fills.
    /// </summary>
    void Start()
    {
        serverLogicClient.Init();
        if (ActivityLogic.m_pIns != null)
        {
            ActivityLogic.m_pIns.FetchInfo(Singleton<ProjectDataManager>.Instance, Singleton<ServerLogic>.Instance.Request, ActivityView.m_pIns);
        }
        ReCheckVersion();
        // Made now, so that it hears the clock reply.
        Singleton<ServerTimeManager>.Instance.Tick();
        ServerTime.GetServerTime();
    }

    void Update()
    {
        Singleton<ServerTimeManager>.Instance.Tick();
        Singleton<FunnyRankLogic>.Instance.CallUpdate();
    }

    /// <summary>
    /// Asks for the control switches (with the version code a new build is checked against).
    /// </summary>
    public void ReCheckVersion()
    {
        ServerLogic logic = Singleton<ServerLogic>.Instance;
        logic.Post(ControlPath, onControlInfo, onControlFail, "idg", logic.IDG, "channel", logic.ChannelID, "version", logic.Version);
    }

    void onControlInfo(string _reply)
    {
        string[] parms = _reply.Split('|');
        if (OnConnectionSuccess != null) OnConnectionSuccess(parms);
        if (OnGetServerControlInfoSuccess != null) OnGetServerControlInfoSuccess(new ServerInfo(parms[1]));
    }

    void onControlFail(string _error)
    {
        Debug.LogError("ServerControl fail:\t" + _error);
        if (OnConnectionFailed != null) OnConnectionFailed(new string[] { _error });
        if (OnGetServerControlInfoFailed != null) OnGetServerControlInfoFailed();
    }
}
