/*
 * Starts the server requests made at startup and routes each reply into its manager. Init
 * refreshes mail and asks for rank and funny-rank season info, with the UID when registered and an
 * empty string otherwise, then requests PK info and activity center info. Each success handler
 * parses the reply text after the first '|' as JSON and passes parts to the matching singleton;
 * failures are logged, and a failed activity request also clears the lantern URL.
 */
using UnityEngine;
using System;
using LitJson;

public class ServerLogicClient
{
    public ServerLogicClient()
    {
    }

    public void Init()
    {
        // Registration here means a non-empty user name; mail is refreshed only then.
        if (UserAccount.Instance.IsRegisted)
        {
            curMailLogic.RefreshMail();

            Singleton<ServerLogic>.Instance.GetRankSeasonInfo(UserAccount.Instance.UID,
                initRankInfoSuccess, initRankInfoFail);

            Singleton<ServerLogic>.Instance.GetFunnyRankSeasonInfo(UserAccount.Instance.UID,
                initFunnyRankInfoSuccess, initFunnyRankInfoFail);
        }
        else
        {
            Singleton<ServerLogic>.Instance.GetRankSeasonInfo(string.Empty, initRankInfoSuccess, initRankInfoFail);
            Singleton<ServerLogic>.Instance.GetFunnyRankSeasonInfo(string.Empty, initFunnyRankInfoSuccess, initFunnyRankInfoFail);
        }

        Singleton<ServerLogic>.Instance.GetPKInfo(initPKinfoSuccess, initPKinfoFail);

        Singleton<ServerLogic>.Instance.GetActivityCenterInfo(getActivityInfoSuccess, getActivityInfoFail);
    }

    private void getActivityInfoSuccess(string _param)
    {
        // Only the segment between the first and second '|' is parsed; a reply without '|' throws.
        string[] parms = _param.Split('|');
        JsonData json = JsonMapper.ToObject(parms[1]);
        Singleton<ActivityItemManager>.Instance.Init(json["activity_list"]);
        Singleton<LanternLogic>.Instance.SetLanternActivityUrl(json["lantern_url"].ToString());
    }

    private void getActivityInfoFail(string _param)
    {
        Singleton<LanternLogic>.Instance.SetLanternActivityUrl(string.Empty);
        Debug.LogError("getActivityInfoFail:\t" + _param);
    }

    IMailRefresh _curMailLogic = null;
    /// <summary>
    /// Mail logic is made on first use.
    /// </summary>
    private IMailRefresh curMailLogic
    {
        get
        {
            if (_curMailLogic == null)
            {
                _curMailLogic = new MailRefreshLogic();
            }
            return _curMailLogic;
        }
    }

    private void initPKinfoSuccess(string _pkJson)
    {
        string[] parms = _pkJson.Split('|');
        JsonData json = JsonMapper.ToObject(parms[1]);

        // The award array goes to the lottery manager before the season goes to the activity
        // manager.
        Singleton<PKLotteryManager>.Instance.Init(json["pk_award"]);
        Singleton<PKActivityManager>.Instance.Init(json["pk_season"]);
    }

    private void initPKinfoFail(string _err)
    {
        Debug.LogError(_err);
    }

    private void initRankInfoSuccess(string _rankJson)
    {
        string[] parms = _rankJson.Split('|');
        JsonData json = JsonMapper.ToObject(parms[1]);

        Singleton<ClientRankLogic>.Instance.Init(json);
    }

    private void initRankInfoFail(string _err)
    {
        Debug.LogError("initRankInfoFail:\t" + _err);
    }


    private void initFunnyRankInfoSuccess(string _rankJson)
    {
        Debug.LogError("initFunnyRankInfoSuccess:\t" + _rankJson);
        string[] parms = _rankJson.Split('|');
        JsonData json = JsonMapper.ToObject(parms[1]);

        Singleton<FunnyRankLogic>.Instance.Init(json);
    }

    private void initFunnyRankInfoFail(string _err)
    {
        Debug.LogError("initFunnyRankInfoFail:\t" + _err);
    }
}
