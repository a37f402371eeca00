/*
 * Keeps a start-sorted list of dated entity activities and tracks which one the current time falls
 * in, or which one starts within the next seven days. Init fills the list from the 'EntityInfo'
 * section of the activity payload, where '-1' means none. ActivityLogic.Update then calls
 * TickCurEntityInfo every frame with the estimated server time, and the text helpers read the
 * flags and CurEntityInfo it sets.
 */
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Date range and description of one entity activity; sorts ascending by StartTime.
/// </summary>
public struct EntityInfo: IComparable
{
    public DateTime StartTime;
    public DateTime FinishTime;
    public string EntityDesc;

    public EntityInfo(string _startTime, string _finishTime, string _desc)
    {
        this.StartTime = DateTime.Parse(_startTime);
        this.FinishTime = DateTime.Parse(_finishTime);
        this.EntityDesc = _desc;
    }

    public int CompareTo(object _obj)
    {
        EntityInfo _entityInfo = (EntityInfo)_obj;
        if (StartTime > _entityInfo.StartTime)
            return 1;
        else if (StartTime == _entityInfo.StartTime)
            return 0;
        return -1;
    }
    public override string ToString()
    {
        return StartTime + "\t\t" + FinishTime + "\t\t" + EntityDesc;
    }
}

public class EntityInfoManager
{
    /// <summary>
    /// Private constructor; the other files reach the instance through
    /// Singleton&lt;EntityInfoManager&gt;.Instance.
    /// </summary>
    private EntityInfoManager() {}
    private List<EntityInfo> entityInfoLst;
    /// <summary>
    /// Created on first access, so callers never get null.
    /// </summary>
    public List<EntityInfo> EntityInfoLst
    {
        get
        {
            if (entityInfoLst == null)
                entityInfoLst = new List<EntityInfo>();
            return entityInfoLst;
        }
    }

    public void Init(JsonData _jsonData)
    {
        JsonData EntityInfoData = _jsonData["EntityInfo"];
        EntityInfoLst.Clear();
        if (!EntityInfoData.ToString().Equals("-1"))
        {
            for (int i = 0; i < EntityInfoData.Count; ++i)
            {
                JsonData _curEntityData = EntityInfoData[i];
                EntityInfoLst.Add(new EntityInfo(_curEntityData["START_TIME"].ToString(), _curEntityData["FINISH_TIME"].ToString(), 
                    _curEntityData["ENTITY_DESC"].ToString()));
            }
        }
        EntityInfoLst.Sort();
    }

    /// <summary>
    /// A period counts as current from StartTime inclusive to FinishTime exclusive; because the
    /// list is sorted, the first match is the earliest-starting one.
    /// </summary>
    public void TickCurEntityInfo(DateTime _curTime)
    {
        IsInEntityActivity = false;
        for (int i = 0; i < EntityInfoLst.Count; ++i)
        {
            if (EntityInfoLst[i].StartTime.CompareTo(_curTime) <= 0 && EntityInfoLst[i].FinishTime.CompareTo(_curTime) > 0)
            {
                IsInEntityActivity = true;
                CurEntityInfo = EntityInfoLst[i];
                break;
            }
        }
        // Only when none is current does it look for the first period starting after now and no
        // more than seven days ahead; one starting exactly seven days later counts. If neither
        // matches, CurEntityInfo keeps its previous value, so callers check the flags first.
        IsNext7Activity = false;
        if (!IsInEntityActivity)
        {
            DateTime next7Days = _curTime.Add(new TimeSpan(7, 0, 0, 0));
            for (int i = 0; i < EntityInfoLst.Count; ++i)
            {
                if(EntityInfoLst[i].StartTime.CompareTo(_curTime) > 0 && EntityInfoLst[i].StartTime.CompareTo(next7Days) <= 0)
                {
                    IsNext7Activity = true;
                    CurEntityInfo = EntityInfoLst[i];
                    break;
                }
            }
        }
    }

    private bool isInEntityActivity;
    public bool IsInEntityActivity
    {
        get { return isInEntityActivity; }
        private set { isInEntityActivity = value; }
    }

    private bool isNext7Activity;
    public bool IsNext7Activity
    {
        get { return isNext7Activity; }
        private set { isNext7Activity = value; }
    }
    
    public EntityInfo CurEntityInfo
    {
        get;
        private set;
    }

    /// <summary>
    /// Builds the year-month-day range of the selected period with a current-period or next-period
    /// label; empty when neither flag is set.
    /// </summary>
    public string GetEntityDateDesc()
    {
        if (IsInEntityActivity)
            return "本期活动时间：" + CurEntityInfo.StartTime.Year + "年" + CurEntityInfo.StartTime.Month + "月" + CurEntityInfo.StartTime.Day
                            + "日-" + CurEntityInfo.FinishTime.Year + "年" + CurEntityInfo.FinishTime.Month + "月" + CurEntityInfo.FinishTime.Day
                            + "日";
        else if (IsNext7Activity)
            return "下期活动时间：" + CurEntityInfo.StartTime.Year + "年" + CurEntityInfo.StartTime.Month + "月" + CurEntityInfo.StartTime.Day
                            + "日-" + CurEntityInfo.FinishTime.Year + "年" + CurEntityInfo.FinishTime.Month + "月" + CurEntityInfo.FinishTime.Day
                            + "日";
        return string.Empty;
    }

    /// <summary>
    /// Time left until the current period ends or the next one starts, formatted by GetTimeStr;
    /// empty when neither flag is set.
    /// </summary>
    public string GetEntityTimeLeftStr(DateTime _curDate)
    {
        if (IsInEntityActivity)
            return CurEntityInfo.FinishTime.Subtract(_curDate).GetTimeStr(3, true);
        else if (IsNext7Activity)
            return CurEntityInfo.StartTime.Subtract(_curDate).GetTimeStr(3, true);
        return string.Empty;
    }

    private bool enableEntityExchangeShop = false;
    public bool EnableEntityExchangeShop
    {
        get { return enableEntityExchangeShop; }
        set { enableEntityExchangeShop = value; }
    }
}
