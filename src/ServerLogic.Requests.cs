using System;
using System.Collections;
using UnityEngine;
using LitJson;
using MyTools;

/// <summary>
/// The requests: each posts its opcode and arguments to its script under Url, signed with
/// Md5Sum(the values in order + HashKey), and calls back success with the reply text
/// ("code|json") or failure with the error.
/// </summary>
public partial class ServerLogic
{
    /// <summary>
    /// ServerLogic is a plain class, so its request coroutines run on this object.
    /// </summary>
    class RequestRunner : MonoBehaviour { }
    RequestRunner runner;

    public void GetRankSeasonInfo(string _uid, Action<string> _success, Action<string> _fail)
    {
        Post(RankPath, _success, _fail, "opc", (int)OPC.GET_RANKINFO, "uid", _uid);
    }

    public void GetFunnyRankSeasonInfo(string _uid, Action<string> _success, Action<string> _fail)
    {
        Post(FunnyRankPath, _success, _fail, "opc", (int)OPC.GET_FUNNY_RANKINFO, "uid", _uid);
    }

    /// <summary>
    /// The ended season's final list and the season after it, once that has begun.
    /// </summary>
    public void GetNextFunnySeasonInfo(string _uid, int _seasonID, Action<string> _success, Action<string> _fail)
    {
        Post(FunnyRankPath, _success, _fail, "opc", (int)OPC.GET_NEXT_FUNNY_RANKINFO, "uid", _uid, "season_id", _seasonID);
    }

    /// <summary>
    /// Submits the player's entry for the current funny season, as the registered account.
    /// </summary>
    public void UpdateFunnyRankInfo(FunnyRankItem _item, Action<string> _success, Action<string> _fail)
    {
        updateRankInfo(FunnyRankPath, OPC.UPDATE_FUNNY_RANKINFO, _item, _success, _fail);
    }

    /// <summary>
    /// Submits the player's entry for the current championship season; the reply is the new list.
    /// </summary>
    public void UpdateRankInfo(RankItem _item, Action<string> _success, Action<string> _fail)
    {
        updateRankInfo(RankPath, OPC.UPDATE_RANKINFO, _item, _success, _fail);
    }

    void updateRankInfo(string _path, OPC _opc, RankItem _item, Action<string> _success, Action<string> _fail)
    {
        Post(_path, _success, _fail, "opc", (int)_opc, "uid", UserAccount.Instance.UID,
            "key", UserAccount.Instance.IDCode, "score", _item.CurScore, "role", _item.RoleType, "lv", _item.RoleLevel,
            "equip", _item.DecorateInfo, "channel", ChannelID);
    }

    /// <summary>
    /// A listed player's detail in a season (hero, level, outfit, last place; podium counts for
    /// the funny rank).
    /// </summary>
    public void GetRankDetailInfo(bool _funny, string _uid, int _seasonID, Action<string> _success, Action<string> _fail)
    {
        Post(_funny ? FunnyRankPath : RankPath, _success, _fail, "opc", (int)(_funny ? OPC.GET_FUNNY_DETAILINFO : OPC.GET_DETAILINFO),
            "uid", _uid, "season_id", _seasonID);
    }

    public void GetPKInfo(Action<string> _success, Action<string> _fail)
    {
        Post(PKPath, _success, _fail, "opc", (int)OPC.GET_PKINFO);
    }

    /// <summary>
    /// One draw of the PK lottery with a ticket of _type, as the registered account; the reply
    /// names the award won (award_type, award_count).
    /// </summary>
    public void PKSlot(TICKET_TYPE _type, Action<string> _success, Action<string> _fail)
    {
        Post(PKPath, _success, _fail, "opc", (int)OPC.PK_SLOT, "uid", UserAccount.Instance.UID, "key", UserAccount.Instance.IDCode,
            "ticket_type", _type);
    }

    public void GetActivityCenterInfo(Action<string> _success, Action<string> _fail)
    {
        Post(ActivityPath, _success, _fail, "opc", (int)OPC.GET_ACTIVITYCONFIG);
    }

    public void GetRandomName(Action<string> _success, Action<string> _fail)
    {
        Post(AcountPath, _success, _fail, "opc", (int)OPC.RND_NAME);
    }

    /// <summary>
    /// Registers the name; the reply's account (u_id, u_name, u_icon, key) is kept through
    /// UserAccount before _success runs.
    /// </summary>
    public void Regist(string _name, string _iconID, Action<string> _success, Action<string> _fail)
    {
        Post(AcountPath, _reply =>
        {
            UserAccount.Instance.RegistSuccess(JsonMapper.ToObject(_reply.Split('|')[1]));
            if (_success != null) _success(_reply);
        }, _fail, "opc", (int)OPC.REGIST, "name", _name, "icon", _iconID, "channel", ChannelID);
    }

    public void GetMail(Action<string> _success, Action<string> _fail)
    {
        Post(MailPath, _success, _fail, "opc", (int)OPC.GET_MAIL, "uid", UserAccount.Instance.UID, "key", UserAccount.Instance.IDCode);
    }

    public void AcceptMailAward(int _mailID, Action<string> _success, Action<string> _fail)
    {
        Post(MailPath, _success, _fail, "opc", (int)OPC.ACCEPT_MAILAWARD, "uid", UserAccount.Instance.UID, "key", UserAccount.Instance.IDCode, "mail_id", _mailID);
    }

    /// <summary>
    /// The prizes of this exchange season with their stock; the reply (ENTITY_SEASON, ENTITY_DATA)
    /// fills EntityDetailInfoManager before _success runs.
    /// </summary>
    public void GetEntityLst(Action<string> _success, Action<string> _fail)
    {
        Post(EntityCollectPath, entityReply(_success), _fail, "opc", (int)OPC.ENTITY_LST);
    }

    /// <summary>
    /// Exchanges the prize of the season's list with INDEX _index, as the registered account; the
    /// reply is the list with the stock after it, and fills EntityDetailInfoManager as above.
    /// </summary>
    public void ExchangeEntity(int _index, Action<string> _success, Action<string> _fail)
    {
        Post(EntityCollectPath, entityReply(_success), _fail, "opc", (int)OPC.EXCHANGE_ENTITY, "uid", UserAccount.Instance.UID,
            "key", UserAccount.Instance.IDCode, "index", _index);
    }

    Action<string> entityReply(Action<string> _success)
    {
        return _reply =>
        {
            Singleton<EntityDetailInfoManager>.Instance.Init(JsonMapper.ToObject(_reply.Split('|')[1]));
            if (_success != null) _success(_reply);
        };
    }

    public string GiftCodePath = "giftcode_system.php";

    /// <summary>
    /// Redeems a gift code for the account (or, before one exists, the device). The reply is the
    /// awards ("type:count;..."); a reply starting "Error" (unknown or used code) goes to _fail.
    /// </summary>
    public void RedeemGift(string _cdKey, Action<string> _success, Action<string> _fail)
    {
        Post(GiftCodePath, _reply => (_reply.StartsWith("Error") ? _fail : _success)(_reply), _fail, "uid", UserAccount.Instance.UID,
            "key", UserAccount.Instance.IDCode, "device", SystemInfo.deviceUniqueIdentifier, "cdkey", _cdKey);
    }

    /// <summary>
    /// Fields are name, value pairs; the signature goes last.
    /// </summary>
    public void Post(string _path, Action<string> _success, Action<string> _fail, params object[] _fields)
    {
        WWWForm form = new WWWForm();
        string values = string.Empty;
        for (int i = 0; i < _fields.Length; i += 2)
        {
            string value = _fields[i + 1] == null ? string.Empty : _fields[i + 1].ToString();
            form.AddField(_fields[i].ToString(), value);
            values += value;
        }
        form.AddField("sign", ServerCommon.Md5Sum(values + HashKey));
        run(new WWW(Url + _path, form), _success, _fail);
    }

    /// <summary>
    /// A GET of a whole URL; fits the request function ActivityLogic.FetchInfo takes.
    /// </summary>
    public void Request(string _url, Action<string> _success, Action<string> _fail)
    {
        run(new WWW(_url), _success, _fail);
    }

    void run(WWW _www, Action<string> _success, Action<string> _fail)
    {
        // A destroyed runner (scene reset) compares equal to null and is made again.
        if (runner == null)
        {
            GameObject go = new GameObject("ServerLogic");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<RequestRunner>();
        }
        runner.StartCoroutine(wait(_www, _success, _fail));
    }

    IEnumerator wait(WWW _www, Action<string> _success, Action<string> _fail)
    {
        yield return _www;
        if (!string.IsNullOrEmpty(_www.error))
        {
            if (_fail != null) _fail(_www.error);
        }
        else if (_success != null)
        {
            _success(_www.text);
        }
    }
}
