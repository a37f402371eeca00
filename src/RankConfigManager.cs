/*
 * Loads rank-mode configuration once, when the singleton is built, from an XML text resource. The
 * Config element gives the difficulty-threshold string, the road-change count and the revive
 * limit. Each Roads/Road element adds one difficulty level whose Detail children map a shape type
 * to a list of road IDs. GetRoadHardLevel turns a road number into a difficulty by comparing it
 * with the thresholds, and RndRoadID uses that level and a shape type to pick a random road ID
 * from the map. ToString dumps the whole map.
 */
using GAME_ENUM;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class RankConfigManager
{
    public IDictionary<RoadHardLevel, IDictionary<RoadShapeType, IList<RoadID>>> HardLevelRoadMap;
   
    RankConfigManager()
    {
        // The field has no initializer, so the XML is parsed while the object is being
        // constructed.
        if (HardLevelRoadMap == null)
        {
            HardLevelRoadMap = new Dictionary<RoadHardLevel, IDictionary<RoadShapeType, IList<RoadID>>>();
            TextAsset _txt = (TextAsset)Resources.Load(@"XML/RankSystem");
            XmlDocument _doc = new XmlDocument();
            _doc.LoadXml(_txt.text);
            XmlElement _element = (XmlElement)_doc.SelectSingleNode(@"RankRoot/Config");
            RoadDiffChangeRuleParam = _element.GetAttribute(@"RDCR");
            // RN2C and RC must be integer text, because int.Parse throws on anything else.
            RoadNumberToChange = int.Parse(_element.GetAttribute(@"RN2C"));
            LimitReviveCount = int.Parse(_element.GetAttribute(@"RC"));

            XmlNodeList _roadLst = _doc.SelectNodes(@"RankRoot/Roads/Road");
            XmlElement _elementInner = null;

            for (int _i = 0;_i < _roadLst.Count;_i++)
            {
                _element = (XmlElement)_roadLst[_i];

                // Each Road element supplies one difficulty key, so a repeated Diff value makes
                // the Add at the end of this loop throw.
                RoadHardLevel _hardLevel = _element.GetAttribute(@"Diff").Convert2EnumType<RoadHardLevel>();
                IDictionary<RoadShapeType, IList<RoadID>> _typeLstMap = new Dictionary<RoadShapeType, IList<RoadID>>();
                XmlNodeList _typelst = _roadLst[_i].SelectNodes(@"Detail");

                for (int _j = 0;_j < _typelst.Count;_j++)
                {
                    _elementInner = (XmlElement)_typelst[_j];
                    IList<RoadID> _ids = new List<RoadID>();
                    // Track is a semicolon-separated list, and empty pieces are skipped: "R1;R2;"
                    // splits into "R1", "R2" and "" and yields two IDs.
                    string[] _strArr = _elementInner.GetAttribute(@"Track").Split(';');

                    for (int _k = 0;_k < _strArr.Length;_k++)
                    {
                        if (!_strArr[_k].Equals(string.Empty))
                        {
                            _ids.Add(_strArr[_k].Convert2EnumType<RoadID>());
                        }
                    }

                    // A ShapeType that repeats inside one Road makes this Add throw.
                    _typeLstMap.Add(_elementInner.GetAttribute(@"ShapeType").Convert2EnumType<RoadShapeType>(), _ids);
                }

                HardLevelRoadMap.Add(_hardLevel, _typeLstMap);
            }

            // The parsed data now lives in HardLevelRoadMap, so the text asset is released.
            Resources.UnloadAsset(_txt);
        }
    }

    #region 难度转换规则参数 以分号分割
    public string RoadDiffChangeRuleParam
    {
        get;
        private set;
    }

    private string[] _rdcrArr;

    /// <summary>
    /// Splits RDCR on first use and caches the result; the property is only set in the constructor,
    /// so the cache cannot go stale.
    /// </summary>
    private string[] rdcrArr
    {
        get
        {
            if (_rdcrArr == null)
            {
                _rdcrArr = RoadDiffChangeRuleParam.Split(';');
            }

            return _rdcrArr;
        }
    }
    #endregion

    public int RoadNumberToChange
    {
        get;
        private set;
    }

    public int LimitReviveCount
    {
        get;
        private set;
    }

    /// <summary>
    /// 向外提供分层的袋子难度等级信息，类型为枚举值，方便设计师调整和使用
    /// </summary>
    /// <param name="_roadNum"></param>
    /// <returns></returns>
    public RoadHardLevel GetRoadHardLevel(int _roadNum)
    {
        // Each threshold is an exclusive upper bound, and RDCR needs at least three entries.
        // Example with RDCR "10;20;30": 9 gives SIMPLE, 10 gives NORMAL, 25 gives HARD, and 30 or
        // more gives VERYHARD.
        if (_roadNum < int.Parse(rdcrArr[0]))
        {
            return RoadHardLevel.ROAD_SIMPLE;
        }
        else if (_roadNum < int.Parse(rdcrArr[1]))
        {
            return RoadHardLevel.ROAD_NORMAL;
        }
        else if (_roadNum < int.Parse(rdcrArr[2]))
        {
            return RoadHardLevel.ROAD_HARD;
        }
        else
        {
            return RoadHardLevel.ROAD_VERYHARD;
        }
    }

    /// <summary>
    /// 根据当前轮数和袋子类型信息，随机袋子ID
    /// </summary>
    /// <param name="_roadNum"></param>
    /// <param name="_shapeType"></param>
    /// <returns></returns>
    public RoadID RndRoadID(int _roadNum, RoadShapeType _shapeType)
    {
        RoadHardLevel _diffLevel = GetRoadHardLevel(_roadNum);
        // Random.Range with int arguments excludes the max, so the index falls in [0, Count). The
        // difficulty and shape must both be in the map, or the indexer throws.
        int _roadLstIndex = Random.Range(0, HardLevelRoadMap[_diffLevel][_shapeType].Count);
        return HardLevelRoadMap[_diffLevel][_shapeType][_roadLstIndex];
    }

    public override string ToString()
    {
        string _string = string.Empty;

        // Output shape: a difficulty line, then for each shape a tab-indented name line followed
        // by a double-tab line of IDs, each ending in ';'.
        foreach (KeyValuePair<RoadHardLevel, IDictionary<RoadShapeType, IList<RoadID>>> _pair in HardLevelRoadMap)
        {
            _string += _pair.Key.ToString() + ":\n";

            foreach (KeyValuePair<RoadShapeType, IList<RoadID>> _pairInner in _pair.Value)
            {
                _string += "\t" + _pairInner.Key.ToString() + ":\n\t\t";

                for (int _i = 0;_i < _pairInner.Value.Count;_i++)
                {
                    _string += _pairInner.Value[_i].ToString() + ";";
                }
                _string += "\n";
            }

            _string += "\n";
        }

        return _string;
    }
}
