using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the road ahead of the hero and takes back what is behind. Each frame the pieces reach
/// BUILD_AHEAD units past the hero, and a piece whose end is RECYCLE_BEHIND units behind goes back
/// to the pool with its obstacles and coins. The run opens on an empty piece of FirstRoadType. In
/// level mode the pieces follow the level's RoadIdLst (repeating it); otherwise they are drawn from
/// the rank pools of XML/RankSystem by the number of pieces laid, and the shape changes every
/// RoadNumberToChange pieces. A piece with a BendRoad is followed by that bend.
/// </summary>
public class SceneBuilder : MonoBehaviour
{
    public static SceneBuilder m_pIns = null;

    // Pieces of one shape before the next shape (endless; rank and PK modes set their own).
    public static int RoadNumberToChange = 5;

    public const float BUILD_AHEAD = 150f;
    public const float RECYCLE_BEHIND = 30f;
    // The empty opening piece, from RECYCLE_BEHIND behind the hero.
    public const float FIRST_ROAD_LENGTH = 60f;
    public const RoadShapeType DEFAULT_FIRST_ROAD_TYPE = RoadShapeType.ROAD_WALL;

    private class RoadPiece
    {
        public GameObject Obj;
        public RoadShapeType ShapeType;
        public float StartZ;
        public float EndZ;
        // The bend's far end; null on a straight piece.
        public Transform FollowPoint;
    }

    private List<RoadPiece> pieceLst = new List<RoadPiece>();
    private float nextZ;
    // Pieces laid from the road lists since the first road.
    private int roadCount;
    private RoadShapeType buildShapeType;
    private int shapeRoadCount;
    private bool bBuilding;

    /// <summary>
    /// The shape of the opening piece; a level sets its InitSceneType.
    /// </summary>
    public RoadShapeType FirstRoadType
    {
        get;
        set;
    }

    /// <summary>
    /// The shape of the piece under the hero.
    /// </summary>
    public RoadShapeType CurRoadType
    {
        get;
        private set;
    }

    void Awake()
    {
        m_pIns = this;
        FirstRoadType = DEFAULT_FIRST_ROAD_TYPE;
        CurRoadType = FirstRoadType;
    }

    public void RestoreFirstRoadType()
    {
        FirstRoadType = DEFAULT_FIRST_ROAD_TYPE;
    }

    /// <summary>
    /// Every piece back to the pool; nothing is laid until CreateFirstRoad.
    /// </summary>
    public void ClearAllRoads()
    {
        for (int i = 0; i < pieceLst.Count; i++)
        {
            recyclePiece(pieceLst[i]);
        }
        pieceLst.Clear();
        bBuilding = false;
        Singleton<RoadFollowPointManager>.Instance.Reset();
    }

    public void CreateFirstRoad()
    {
        ClearAllRoads();
        roadCount = 0;
        shapeRoadCount = 0;
        buildShapeType = FirstRoadType;
        CurRoadType = FirstRoadType;

        float heroZ = RoleControl.m_pIns.transform.position.z;
        nextZ = heroZ - RECYCLE_BEHIND;
        RoadPiece first = new RoadPiece();
        first.ShapeType = FirstRoadType;
        first.StartZ = nextZ;
        first.EndZ = nextZ + FIRST_ROAD_LENGTH;
        first.Obj = SceneManager.m_pIns.CreateRoad(FirstRoadType, first.StartZ, FIRST_ROAD_LENGTH);
        pieceLst.Add(first);
        nextZ = first.EndZ;

        bBuilding = true;
        buildAhead(heroZ);
    }

    void Update()
    {
        if (!bBuilding)
        {
            return;
        }
        float heroZ = RoleControl.m_pIns.transform.position.z;
        buildAhead(heroZ);
        recycleBehind(heroZ);
        updateCurPiece(heroZ);
    }

    private void buildAhead(float _heroZ)
    {
        while (nextZ - _heroZ < BUILD_AHEAD)
        {
            layRoad(RoadInfoManager.GetSingleton().GetRoadInfo(nextRoadId()));
        }
    }

    private void recycleBehind(float _heroZ)
    {
        while (pieceLst.Count > 0 && pieceLst[0].EndZ < _heroZ - RECYCLE_BEHIND)
        {
            recyclePiece(pieceLst[0]);
            pieceLst.RemoveAt(0);
        }
    }

    private void updateCurPiece(float _heroZ)
    {
        for (int i = 0; i < pieceLst.Count; i++)
        {
            RoadPiece piece = pieceLst[i];
            if (_heroZ >= piece.StartZ && _heroZ < piece.EndZ)
            {
                if (CurRoadType != piece.ShapeType)
                {
                    CurRoadType = piece.ShapeType;
                    Singleton<ScenStartController>.Instance.ChangeSceneType(CurRoadType);
                }
                RoadFollowPointManager followPointManager = Singleton<RoadFollowPointManager>.Instance;
                if (followPointManager.CurFollowPoint4Role != piece.FollowPoint)
                {
                    if (piece.FollowPoint != null)
                    {
                        followPointManager.SetFollowPoint(piece.FollowPoint);
                    }
                    else
                    {
                        followPointManager.Reset();
                    }
                }
                return;
            }
        }
    }

    private RoadID nextRoadId()
    {
        RoadID id;
        if (Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            LevelRoadConfigManager levelRoadManager = Singleton<LevelRoadConfigManager>.Instance;
            List<int> idLst = levelRoadManager.GetLevelRoadInfo(levelRoadManager.CurLevelId, GameRunningData.CurLevelSeries).RoadIdLst;
            id = (RoadID)idLst[roadCount % idLst.Count];
        }
        else
        {
            RankConfigManager rankConfig = Singleton<RankConfigManager>.Instance;
            IDictionary<RoadShapeType, IList<RoadID>> shapeMap = rankConfig.HardLevelRoadMap[rankConfig.GetRoadHardLevel(roadCount)];
            // The shape moves on after RoadNumberToChange pieces, or at once when this
            // difficulty has no pool of it.
            if (shapeRoadCount >= RoadNumberToChange || !shapeMap.ContainsKey(buildShapeType))
            {
                buildShapeType = nextShapeType(shapeMap);
                shapeRoadCount = 0;
            }
            id = rankConfig.RndRoadID(roadCount, buildShapeType);
            shapeRoadCount++;
        }
        roadCount++;
        return id;
    }

    // The shape after buildShapeType among those the difficulty has, in order, wrapping round.
    private RoadShapeType nextShapeType(IDictionary<RoadShapeType, IList<RoadID>> _shapeMap)
    {
        List<RoadShapeType> shapes = new List<RoadShapeType>(_shapeMap.Keys);
        shapes.Sort();
        for (int i = 0; i < shapes.Count; i++)
        {
            if (shapes[i] > buildShapeType)
            {
                return shapes[i];
            }
        }
        return shapes[0];
    }

    private void layRoad(RoadInfo _info)
    {
        RoadPiece piece = new RoadPiece();
        piece.ShapeType = _info.ShapeType;
        piece.StartZ = nextZ;
        piece.EndZ = nextZ + _info.Length;
        piece.Obj = SceneManager.m_pIns.CreateRoad(_info.ShapeType, piece.StartZ, _info.Length);
        Vector3 start = piece.Obj.transform.position;
        for (int i = 0; i < _info.ObstacleLst.Count; i++)
        {
            SceneManager.m_pIns.CreateObstacle(_info.ObstacleLst[i], start).transform.parent = piece.Obj.transform;
        }
        for (int i = 0; i < _info.CoinPosLst.Count; i++)
        {
            SceneManager.m_pIns.CreateCoin(start + _info.CoinPosLst[i]).transform.parent = piece.Obj.transform;
        }
        pieceLst.Add(piece);
        nextZ = piece.EndZ;

        if (_info.HaveBendRoad)
        {
            RoadPiece bend = new RoadPiece();
            bend.ShapeType = _info.ShapeType;
            bend.StartZ = nextZ;
            bend.EndZ = nextZ + SceneManager.BEND_ROAD_LENGTH;
            bend.Obj = SceneManager.m_pIns.CreateBendRoad(_info.BendRoad, bend.StartZ);
            bend.FollowPoint = bend.Obj.transform.Find("FollowPoint");
            pieceLst.Add(bend);
            nextZ = bend.EndZ;
        }
    }

    // The piece's own obstacles and coins go back with it; coins already taken or pulled to the
    // hero are no longer its children.
    private void recyclePiece(RoadPiece _piece)
    {
        foreach (Transform child in _piece.Obj.transform)
        {
            if (PoolManager.Instance.IsPooled(child.gameObject))
            {
                SceneManager.m_pIns.RecycleGameObject(child.gameObject);
            }
        }
        SceneManager.m_pIns.RecycleGameObject(_piece.Obj);
    }
}
