/*
 * Builds per-entity detail records by merging a CSV config table with season data parsed from a
 * JSON payload, and keeps three exchange flags saved in LocalInfoLogic. Init replaces the season
 * list and empties the lookup cache; each GetEntityInfo call then builds and caches one
 * EntityDetailData per ChipType. A change of season ID clears all exchange flags, both in memory
 * and in storage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Linq;

/// <summary>
/// Entity 随机类型
/// </summary>
public struct EntityData
{
    /// <summary>
    /// Every argument goes through int.Parse, so a non-numeric string throws FormatException; any
    /// integer is accepted as a ChipType value.
    /// </summary>
    public EntityData(string _index, string _entityType, string _leftCount, string _configCount, string _needCount)
    {
        Index = int.Parse(_index);
        EntityType = (ChipType)int.Parse(_entityType);
        LeftCount = int.Parse(_leftCount);
        ExchangeNeedCount = int.Parse(_needCount);
        ConfigCount = int.Parse(_configCount);
    }
    public int Index { get; private set; }
    public ChipType EntityType { get; private set; }
    public int LeftCount { get; private set; }
    public int ConfigCount { get; private set; }
    /// <summary>
    /// 兑换需要的碎片数量
    /// </summary>
    public int ExchangeNeedCount { get; private set; }
}

/// <summary>
/// Either part keeps its default (null config, zeroed struct) when the lookup finds no entry of the
/// requested type.
/// </summary>
public class EntityDetailData
{
    public EntityData CurEntityData;
    public EntityConfig CurEntityConfig;

    public EntityDetailData() { }

    public void Init(EntityData _data)
    {
        CurEntityData = _data;
    }

    public void Init(EntityConfig _config)
    {
        CurEntityConfig = _config;
    }
}

public class EntityDetailInfoManager
{
    private IDictionary<ChipType, EntityDetailData> entityDetailDataMap;

    /// <summary>
    /// Restores the saved season ID (default 0) and the three flags (default false); writing the
    /// backing field directly keeps this load from triggering the reset in the CurSeasonID setter.
    /// </summary>
    private EntityDetailInfoManager()
    {
        curSeasonID = LocalInfoLogic.m_pIns.GetInt("CurEntitySeasonId", 0);
        EntityExchangeStateArr = new bool[3];
        for (int i = 0; i < EntityExchangeStateArr.Length; i++)
        {
            EntityExchangeStateArr[i] = LocalInfoLogic.m_pIns.GetBool("EntityExchangeState" + i.ToString(), false);
        }
    }

    private int curSeasonID;
    public int CurSeasonID
    {
        get { return curSeasonID; }
        // The ID is persisted and every flag reset, with its stored key deleted, only when the
        // value actually changes; receiving the same season again keeps the flags.
        private set
        {
            if (curSeasonID != value)
            {
                curSeasonID = value;
                LocalInfoLogic.m_pIns.SetInt("CurEntitySeasonId", curSeasonID);
                for (int i = 0; i < EntityExchangeStateArr.Length; i++)
                {
                    LocalInfoLogic.m_pIns.DeleteKey("EntityExchangeState" + i.ToString());
                    EntityExchangeStateArr[i] = false;
                }
            }
        }
    }
    public bool[] EntityExchangeStateArr { get; private set; }
    /// <summary>
    /// Storage is written only when the state changes; an _index outside 0 to 2 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void SetExchangeState(int _index, bool _state)
    {
        if (EntityExchangeStateArr[_index] != _state)
        {
            EntityExchangeStateArr[_index] = _state;
            LocalInfoLogic.m_pIns.SetBool("EntityExchangeState" + _index.ToString(), _state);
        }
    }

    private IList<EntityData> _entityDataLst;
    private IList<EntityData> entityDataLst
    {
        get
        {
            if (_entityDataLst == null)
                _entityDataLst = new List<EntityData>();
            return _entityDataLst;
        }
    }
    public void Init(JsonData _jsonData)
    {
        // A missing key or a season of -1 leaves the list, cache and flags untouched.
        if (!ExMethod.ContainsKey(_jsonData, "ENTITY_SEASON") || int.Parse(_jsonData["ENTITY_SEASON"].ToString()) == -1) return;

        // Assigning through the property may reset the exchange flags before the new list is read.
        CurSeasonID = int.Parse(_jsonData["ENTITY_SEASON"].ToString());
        JsonData _jsonDataLst = _jsonData["ENTITY_DATA"];
        entityDataLst.Clear();
        // Clearing the cache here makes later lookups rebuild from the new list instead of
        // returning records built from the old season.
        if (entityDetailDataMap != null)
            entityDetailDataMap.Clear();

        for (int i = 0; i < _jsonDataLst.Count; i++)
        {
            JsonData _jsonChild = _jsonDataLst[i];
            entityDataLst.Add(new EntityData(_jsonChild["INDEX"].ToString(),
                _jsonChild["ENTITY_TYPE"].ToString(), _jsonChild["LEFT_COUNT"].ToString(), _jsonChild["CONFIG_COUNT"].ToString(), _jsonChild["NEED_COUNT"].ToString()));
        }
    }


    private IList<EntityConfig> _entityConfigLst;
    /// <summary>
    /// Parsed from CSV on first access and kept for the manager's lifetime.
    /// </summary>
    private IList<EntityConfig> entityConfigLst
    {
        get
        {
            if (_entityConfigLst == null)
                _entityConfigLst = CSVTools.LoadAndAnalyse<EntityConfig>("CSV/EntityConfig");
            return _entityConfigLst;
        }
    }
    /// <summary>
    /// Takes the first config and the first season entry with a matching type; the result is cached
    /// even when neither matched, until the next Init clears the map.
    /// </summary>
    public EntityDetailData GetEntityInfo(ChipType _entityType)
    {
        if (entityDetailDataMap == null)
            entityDetailDataMap = new Dictionary<ChipType, EntityDetailData>();

        if (entityDetailDataMap.ContainsKey(_entityType))
            return entityDetailDataMap[_entityType];

        EntityDetailData _entityDetailData = new EntityDetailData();
        for (int i = 0; i < entityConfigLst.Count; i++)
        {
            if (entityConfigLst[i].EntityType == _entityType)
            {
                _entityDetailData.Init(entityConfigLst[i]);
                break;
            }
        }

        for (int i = 0; i < entityDataLst.Count; i++)
        {
            if (entityDataLst[i].EntityType == _entityType)
            {
                _entityDetailData.Init(entityDataLst[i]);
                break;
            }
        }
        entityDetailDataMap.Add(_entityType, _entityDetailData);
        return _entityDetailData;
    }

    public EntityDetailData GetEntityInfo(int _index)
    {
        // Only the upper bound is checked; a negative index throws from the list indexer.
        if (entityDataLst.Count <= _index) return null;
        if (entityDetailDataMap == null)
            entityDetailDataMap = new Dictionary<ChipType, EntityDetailData>();

        ChipType _entityType = entityDataLst[_index].EntityType;
        // The cache is keyed by type, so with entries [A, B, A] a call for index 2 after one for
        // index 0 returns the record built from index 0.
        if (entityDetailDataMap.ContainsKey(_entityType))
            return entityDetailDataMap[_entityType];

        EntityDetailData _entityDetailData = new EntityDetailData();
        for (int i = 0; i < entityConfigLst.Count; i++)
        {
            if (entityConfigLst[i].EntityType == _entityType)
            {
                _entityDetailData.Init(entityConfigLst[i]);
                break;
            }
        }
        _entityDetailData.Init(entityDataLst[_index]);
        entityDetailDataMap.Add(_entityType, _entityDetailData);
        return _entityDetailData;
    }
}
