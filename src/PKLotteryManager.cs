/*
 * Tracks PK lottery state for the Cu, Ag and Au ticket types: lotteryMap counts tickets owned and
 * canLotteryCountMap counts draws left today, both read lazily from LocalInfoLogic keys
 * "<type>_All" and "<type>_Allowed" and written back on each change. Init passes server wheel data
 * into the three wheels and, on a new server date, resets the daily allowances to each wheel's
 * MaxLotteryCountDaily. Callers check CanPKLotteryOnce before PKLotteryOnce, which spends one
 * ticket and one daily draw. Each change raises OnPKAllChangeEvent or OnPKAllowedChangeEvent with
 * the new count.
 */
using UnityEngine;
using System.Collections;
using MyTools;
using System.Collections.Generic;
using LitJson;
using System;

public class PKLotteryManager
{
    private PKLotteryManager() { }

    /// <summary>
    /// Created on first access with exactly the three ticket types; a server entry of any other
    /// type throws on the indexer in Init.
    /// </summary>
    IDictionary<TICKET_TYPE, Wheel> wheelMap = null;
    public IDictionary<TICKET_TYPE, Wheel> WheelMap
    {
        get
        {
            if (wheelMap == null)
            {
                wheelMap = new Dictionary<TICKET_TYPE, Wheel>();
                wheelMap.Add(TICKET_TYPE.Cu, new Wheel());
                wheelMap.Add(TICKET_TYPE.Ag, new Wheel());
                wheelMap.Add(TICKET_TYPE.Au, new Wheel());
            }
            return wheelMap;
        }
    }

    public void Init(JsonData _json)
    {
        // Clearing both maps makes their getters reload from storage on next access.
        if (_json == null || _json.Equals(string.Empty))
        {
            lotteryMap = null;
            canLotteryCountMap = null;
        }
        else
        {
            for (int i = 0; i < _json.Count; i++)
            {
                // Each array entry is parsed into a Wheel and passed to the existing wheel's Init
                // rather than replacing the map entry.
                Wheel wheel = new Wheel(_json[i]);
                WheelMap[wheel.CurTicketType].Init(wheel);
            }
            
            loadLocalInfo();

            // The daily allowance is reset only when the server clock reports a date change.
            if (Singleton<ServerTimeManager>.Instance.IsNewDate())
            {
                RefreshAllowedLC();
            }
        }
    }

    public static event System.Action<TICKET_TYPE, int> OnPKAllChangeEvent;
    public static event System.Action<TICKET_TYPE, int> OnPKAllowedChangeEvent;
   
    /// <summary>
    /// Also called on each date change by ServerTimeManager. Sets every type's remaining draws to
    /// its wheel's daily maximum, stores it and raises the allowed event.
    /// </summary>
    public void RefreshAllowedLC()
    {
        foreach (var item in WheelMap)
        {
            canLotteryCountMap[item.Key] = WheelMap[item.Key].MaxLotteryCountDaily;
            LocalInfoLogic.m_pIns.SetInt(item.Key.ToString() + "_Allowed", WheelMap[item.Key].MaxLotteryCountDaily);
            if (OnPKAllowedChangeEvent != null)
            {
                OnPKAllowedChangeEvent(item.Key, canLotteryCountMap[item.Key]);
            }
        }
    }

    IDictionary<TICKET_TYPE, Int> _lotteryMap = null;
    //暂定一个key一个奖券，不记录时间，只记录数量。
    private IDictionary<TICKET_TYPE, Int> lotteryMap
    {
        get
        {
            if (_lotteryMap == null)
            {
                _lotteryMap = new Dictionary<TICKET_TYPE, Int>();
                // First access reads each stored count (default 1) and raises the event for it, so
                // listeners subscribed by then receive the starting values.
                _lotteryMap.Add(TICKET_TYPE.Cu, LocalInfoLogic.m_pIns.GetInt(TICKET_TYPE.Cu.ToString() + "_All", 1));
                if (OnPKAllChangeEvent != null)
                {
                    OnPKAllChangeEvent(TICKET_TYPE.Cu, _lotteryMap[TICKET_TYPE.Cu]);
                }

                _lotteryMap.Add(TICKET_TYPE.Ag, LocalInfoLogic.m_pIns.GetInt(TICKET_TYPE.Ag.ToString() + "_All", 1));
                if (OnPKAllChangeEvent != null)
                {
                    OnPKAllChangeEvent(TICKET_TYPE.Ag, _lotteryMap[TICKET_TYPE.Ag]);
                }

                _lotteryMap.Add(TICKET_TYPE.Au, LocalInfoLogic.m_pIns.GetInt(TICKET_TYPE.Au.ToString() + "_All", 1));
                if (OnPKAllChangeEvent != null)
                {
                    OnPKAllChangeEvent(TICKET_TYPE.Au, _lotteryMap[TICKET_TYPE.Au]);
                }
            }
            return _lotteryMap;
        }
        set { _lotteryMap = value; }
    }

    IDictionary<TICKET_TYPE, Int> _canLotteryCountMap = null;
    //一天可获得的奖券数量一开始给定
    private IDictionary<TICKET_TYPE, Int> canLotteryCountMap
    {
        get
        {
            if (_canLotteryCountMap == null)
            {
                _canLotteryCountMap = new Dictionary<TICKET_TYPE, Int>();
                // Defaults to five draws per type when nothing is stored.
                _canLotteryCountMap.Add(TICKET_TYPE.Cu, LocalInfoLogic.m_pIns.GetInt(TICKET_TYPE.Cu.ToString() + "_Allowed", 5));
                if (OnPKAllowedChangeEvent != null)
                {
                    OnPKAllowedChangeEvent(TICKET_TYPE.Cu, _canLotteryCountMap[TICKET_TYPE.Cu]);
                }

                _canLotteryCountMap.Add(TICKET_TYPE.Ag, LocalInfoLogic.m_pIns.GetInt(TICKET_TYPE.Ag.ToString() + "_Allowed", 5));
                if (OnPKAllowedChangeEvent != null)
                {
                    OnPKAllowedChangeEvent(TICKET_TYPE.Ag, _canLotteryCountMap[TICKET_TYPE.Ag]);
                }

                _canLotteryCountMap.Add(TICKET_TYPE.Au, LocalInfoLogic.m_pIns.GetInt(TICKET_TYPE.Au.ToString() + "_Allowed", 5));
                if (OnPKAllowedChangeEvent != null)
                {
                    OnPKAllowedChangeEvent(TICKET_TYPE.Au, _canLotteryCountMap[TICKET_TYPE.Au]);
                }
            }
            return _canLotteryCountMap;
        }
        set { _canLotteryCountMap = value; }
    }

    private void loadLocalInfo()
    {
    }

    public void GetAndSave(string _typeName, int _count = 1)
    {
        // Converts the name to TICKET_TYPE through the MyTools extension.
        GetAndSave(_typeName.Convert2EnumType<TICKET_TYPE>(), _count);
    }

    public void GetAndSave(TICKET_TYPE _type, int _count = 1)
    {
        // Unknown types are ignored; _count is added as given.
        if (!lotteryMap.ContainsKey(_type))
        {
            return;
        }

        lotteryMap[_type] += _count;
        LocalInfoLogic.m_pIns.SetInt(_type.ToString() + "_All", lotteryMap[_type]);
        if (OnPKAllChangeEvent != null)
        {
            OnPKAllChangeEvent(_type, lotteryMap[_type]);
        }
    }

    /// <summary>
    /// 抽奖一次
    /// 1 可抽 
    /// -1 当日仍有可抽奖次数，但已累积次数不足
    /// -2 当日的可抽奖次数已用完
    /// </summary>
    public int CanPKLotteryOnce(TICKET_TYPE _type)
    {

        // With three draws left today and no tickets it returns -1; with no draws left it returns
        // -2 whatever the ticket count.
        if (canLotteryCountMap[_type] > 0 && lotteryMap[_type] > 0)
        {
            return 1;
        }
        else if (canLotteryCountMap[_type] > 0)
        {
            return -1;
        }
        else
        {
            return -2;
        }
    }

    public int GetPKLotteryNumber(TICKET_TYPE _type)
    {
        return lotteryMap[_type];
    }
    public int GetPKLotteryRemainNumber(TICKET_TYPE _type)
    {
        return canLotteryCountMap[_type];
    }

    /// <summary>
    /// Makes no check of its own, so calling it when CanPKLotteryOnce did not return 1 takes a
    /// count below zero.
    /// </summary>
    public void PKLotteryOnce(TICKET_TYPE _type)
    {
        canLotteryCountMap[_type]--;
        lotteryMap[_type]--;
        // Both counts are stored before the events fire, so handlers reading storage see the new
        // values.
        LocalInfoLogic.m_pIns.SetInt(_type.ToString() + "_All", lotteryMap[_type]);
        LocalInfoLogic.m_pIns.SetInt(_type.ToString() + "_Allowed", canLotteryCountMap[_type]);
        if (OnPKAllowedChangeEvent != null)
        {
            OnPKAllowedChangeEvent(_type, canLotteryCountMap[_type]);
        }
        if (OnPKAllChangeEvent != null)
        {
            OnPKAllChangeEvent(_type, lotteryMap[_type]);
        }
    }
}
