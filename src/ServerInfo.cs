/*
 * Reads the server's configuration JSON into switches, update and share settings, and a list of
 * timed pop strategies. Integer switches count as enabled only when the value is 1, while the
 * update, share and pay-channel values are kept as raw text. If parsing yields null, every field
 * keeps its default, so enableShare and pgPayChannel stay '0'.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class ServerInfo
{
    public bool allowEnterLevelWhenFull;
    public bool allowPopGift;
    public bool allowShowPayInPausePanel;
    public bool allowShowActivityCenter;
    public bool allowFingerGuide;
    public bool allowComplain;
    public bool enableEntityExchangeShop;
    public bool allowShowPKLottery;
    public bool enableMM;

    public string enableUpdate;
    public string enableShare = "0";
    public int    versionCode;
    public string downloadURL;
    public string pgPayChannel = "0";

    public IList<PopStrategy> PopStrategyLst = new List<PopStrategy>();

	public ServerInfo (string jsonData)
	{
        JsonData data = JsonMapper.ToObject(jsonData);

        if (data != null)
        {
            versionCode = int.Parse(data["VERSION_CODE"].ToString());
            this.enableUpdate = data["ENABLE_UPDATE"].ToString();
            this.downloadURL = data["URL_DOWNLOAD"].ToString();
            this.enableShare = data["ENABLE_SHARE"].ToString();
            allowEnterLevelWhenFull = int.Parse(data["BOX_CHAPTER"].ToString()) == 1;
            allowPopGift = int.Parse(data["ENABLE_IAP_TIP"].ToString()) == 1;
            allowShowPayInPausePanel = int.Parse(data["PAUSE_SELL_VISIBLE"].ToString()) == 1;
            allowShowActivityCenter = int.Parse(data["ACTIVITY_CENTER"].ToString()) == 1;
            allowFingerGuide = int.Parse(data["ENABLE_FINGERGUIDE"].ToString()) == 1;
            allowComplain = int.Parse(data["ENABLE_COMPLAIN"].ToString()) == 1;
            pgPayChannel = data["PG_PAY_CHANNEL"].ToString();
            enableEntityExchangeShop = int.Parse(data["ENTITY_COLLECT"].ToString()) == 1;
            JsonData popStrategyData = data["PopStrategy"];
            for (int i = 0; i < popStrategyData.Count; ++i)
            {
                JsonData _curPopStrategyData = popStrategyData[i];
                // Each entry gives its times as DateTime-parsable text and its billing type as an
                // integer.
                PopStrategyLst.Add(new PopStrategy().Init(_curPopStrategyData["StartTime"].ToString(),
                    _curPopStrategyData["FinishTime"].ToString(), _curPopStrategyData["BillingType"].ToString()));
            }

            allowShowPKLottery = int.Parse(data["ENABLE_PKLOTTERY"].ToString()) == 1;
            // ENABLE_MM is read only when the project version name is exactly '1.6'; otherwise
            // enableMM stays false.
            if (Singleton<ProjectDataManager>.Instance.VersionName == "1.6")
                enableMM = int.Parse(data["ENABLE_MM"].ToString()) == 1;
        }
	}
}

public struct PopStrategy
{
    public DateTime StartTime;
    public DateTime FinishTime;
    public BILLING_TYPE BillingType;
    /// <summary>
    /// Fills the struct and returns it, so a temporary made with new can be added in one
    /// expression; with a temporary, only the returned copy keeps the values.
    /// </summary>
    public PopStrategy Init(string _startTime, string _finishTime, string _billingType)
    {
        this.StartTime = DateTime.Parse(_startTime);
        this.FinishTime = DateTime.Parse(_finishTime);
        this.BillingType = (BILLING_TYPE)(int.Parse(_billingType));
        return this;
    }
    public override string ToString()
    {
        return StartTime.ToString() + "\t\t" + FinishTime.ToString() + "\t\t" + BillingType.ToString();
    }
}
