/*
 * Holds the player's account identity (UID, name, icon ID and key) as a lazily created singleton.
 * The constructor reads all four from LocalInfoLogic while isInit is true, so the setters do not
 * write them back; afterwards each setter stores its value, and setting UID also tells
 * CollectManager. The registration handlers copy these fields from server JSON. IsRegisted depends
 * on a non-empty name and IsDeviceRegisted on a non-empty UID.
 */
using UnityEngine;
using MyTools;
using LitJson;

public class UserAccount
{
    private string uid;
    private string uname;
    private string uIconID;
    /// <summary>
    /// 验证秘钥
    /// </summary>
    private string idcode;


    /// <summary>
    /// While true, the setters only hold the value; it is cleared at the end of the constructor.
    /// </summary>
    private bool isInit = true;
    private UserAccount()
    {
        UID = LocalInfoLogic.m_pIns.GetString("UID", string.Empty);
        UName = LocalInfoLogic.m_pIns.GetString("UName", string.Empty);
        UIconID = LocalInfoLogic.m_pIns.GetString("UIconID", string.Empty);
        IDCode = LocalInfoLogic.m_pIns.GetString("IDCode", string.Empty);
        isInit = false;
    }

    #region instance
    private static readonly object lockHelper = new object();
    private static UserAccount instace = null;
    public static UserAccount Instance
    {
        get
        {
            // Double-checked lock so that threads racing on first access create one instance.
            if (instace == null)
            {
                lock (lockHelper)
                {
                    if (instace == null)
                    {
                        instace = new UserAccount();
                    }
                }
            }

            return instace;
        }
        // Assignments are ignored.
        private set { }
    }
    #endregion

    public string UID
    {
        get { return uid; }
        private set
        {
            uid = value;
            if (!isInit)
            {
                LocalInfoLogic.m_pIns.SetString("UID", uid);
                // Runs on each UID set after construction, including a repeated value.
                Singleton<CollectManager>.Instance.UserIdInit(uid);
            }
        }
    }
    public string UName
    {
        get { return uname; }
        private set
        {
            uname = value;
            if (!isInit)
            {
                LocalInfoLogic.m_pIns.SetString("UName", uname);
            }
        }
    }

    public string UIconID
    {
        get { return uIconID; }
        private set
        {
            uIconID = value;
            if (!isInit)
            {
                LocalInfoLogic.m_pIns.SetString("UIconID", uIconID);
            }
        }
    }
    public string IDCode
    {
        get { return idcode; }
        private set
        {
            idcode = value;
            if (!isInit)
            {
                LocalInfoLogic.m_pIns.SetString("IDCode", idcode);
            }
        }
    }

    public void RegistSuccess(JsonData _json)
    {
        isInit = false;
        UID = _json["u_id"].ToString();
        UName = _json["u_name"].ToString();
        UIconID = _json["u_icon"].ToString();
        IDCode = _json["key"].ToString();
    }

    /// <summary>
    /// Device registration takes the name from the "name" key and leaves the icon ID unchanged.
    /// </summary>
    public void RegistDeviceSuccess(JsonData _json)
    {
        isInit = false;
        UID = _json["u_id"].ToString();
        IDCode = _json["key"].ToString();
        UName = _json["name"].ToString();
    }

    public bool IsRegisted
    {
        // A device-registered account with an empty name counts as not registered here.
        get { return !UName.Equals(string.Empty); }
    }
    public bool IsDeviceRegisted
    {
        get { return !UID.Equals(string.Empty); }
    }
}
