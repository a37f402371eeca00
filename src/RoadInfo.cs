using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A row of CSV/RoadInfo: one road piece, laid along +z from its start. ID is the RoadID number
/// (the Track ids of XML/RankSystem and the RoadIds of CSV/LevelRoadConfig). Obstacles holds
/// "Type:Tag:x:z:sx:sy:sz:life[:y]" entries separated by ';' (Type names the prefab
/// Prefabs/Obstacle/Type, x is the lane, z from the piece start; the box stands on the road, or y
/// above it: a board the hero slides under).
/// Coins holds "x:z:count" entries: count coins 2 units apart from z on. BendRoad names a bend
/// piece (Prefabs/BendRoad/BendRoad) laid after this one; empty for none.
/// </summary>
public class RoadInfo
{
    public int ID;
    public RoadShapeType ShapeType;
    public float Length;
    public string BendRoad = string.Empty;
    public string Obstacles = string.Empty;
    public string Coins = string.Empty;

    // Gap between the coins of one coin row.
    public const float COIN_SPACE = 2f;

    public struct Obstacle
    {
        public string Type;
        public string Tag;
        public Vector3 Pos;
        public Vector3 Size;
        public int Life;
    }

    public RoadID RoadId
    {
        get { return (RoadID)ID; }
    }

    public bool HaveBendRoad
    {
        get { return BendRoad.Trim().Length > 0; }
    }

    private IList<Obstacle> _obstacleLst;
    /// <summary>
    /// The obstacles of Obstacles, parsed on first use.
    /// </summary>
    public IList<Obstacle> ObstacleLst
    {
        get
        {
            if (null == _obstacleLst)
            {
                _obstacleLst = new List<Obstacle>();
                foreach (string entry in split(Obstacles))
                {
                    string[] fields = entry.Split(':');
                    Obstacle obstacle = new Obstacle();
                    obstacle.Type = fields[0].Trim();
                    obstacle.Tag = fields[1].Trim();
                    obstacle.Pos = new Vector3(toFloat(fields[2]), fields.Length > 8 ? toFloat(fields[8]) : 0, toFloat(fields[3]));
                    obstacle.Size = new Vector3(toFloat(fields[4]), toFloat(fields[5]), toFloat(fields[6]));
                    obstacle.Life = int.Parse(fields[7].Trim());
                    _obstacleLst.Add(obstacle);
                }
            }
            return _obstacleLst;
        }
    }

    private IList<Vector3> _coinPosLst;
    /// <summary>
    /// Every coin of Coins, at 1 unit above the road, parsed on first use.
    /// </summary>
    public IList<Vector3> CoinPosLst
    {
        get
        {
            if (null == _coinPosLst)
            {
                _coinPosLst = new List<Vector3>();
                foreach (string entry in split(Coins))
                {
                    string[] fields = entry.Split(':');
                    float x = toFloat(fields[0]);
                    float z = toFloat(fields[1]);
                    int count = int.Parse(fields[2].Trim());
                    for (int i = 0; i < count; i++)
                    {
                        _coinPosLst.Add(new Vector3(x, 1f, z + i * COIN_SPACE));
                    }
                }
            }
            return _coinPosLst;
        }
    }

    // Empty pieces of a trailing ';' (or a cell that is only "\r") are skipped.
    private static IList<string> split(string _cell)
    {
        IList<string> lst = new List<string>();
        string[] pieces = _cell.Split(';');
        for (int i = 0; i < pieces.Length; i++)
        {
            if (pieces[i].Trim().Length > 0)
            {
                lst.Add(pieces[i].Trim());
            }
        }
        return lst;
    }

    private static float toFloat(string _value)
    {
        return float.Parse(_value.Trim(), CultureInfo.InvariantCulture);
    }
}
