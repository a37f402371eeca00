using UnityEngine;

/// <summary>
/// Makes and takes back the objects of the road through PoolManager: road pieces
/// (Prefabs/Road/&lt;RoadShapeType&gt;), bend pieces (Prefabs/BendRoad/&lt;name&gt;), obstacles
/// (Prefabs/Obstacle/&lt;ObstacleType&gt;) and coins (Prefabs/Coin). Each gets the box collider and
/// tag the hero's box meets.
/// </summary>
public class SceneManager : MonoBehaviour
{
    public static SceneManager m_pIns = null;

    // Road width: three lanes and the kerbs.
    public const float ROAD_WIDTH = 9f;
    public const float BEND_ROAD_LENGTH = 20f;
    public const string COIN_PATH = "Prefabs/Coin";
    // The ground box ends just under y 0, so a hero standing on the road does not touch it.
    public const float ROAD_TOP = -0.01f;

    void Awake()
    {
        m_pIns = this;
    }

    public static string GetRoadPath(RoadShapeType _type)
    {
        return "Prefabs/Road/" + _type.ToString();
    }

    public static string GetBendRoadPath(string _name)
    {
        return "Prefabs/BendRoad/" + _name.Trim();
    }

    public static string GetObstaclePath(string _type)
    {
        return "Prefabs/Obstacle/" + _type;
    }

    /// <summary>
    /// Parks enough obstacles and coins in the pool for one copy of the piece.
    /// </summary>
    public void PreloadObstacle(RoadInfo _info)
    {
        for (int i = 0; i < _info.ObstacleLst.Count; i++)
        {
            int count = 0;
            for (int j = 0; j < _info.ObstacleLst.Count; j++)
            {
                if (_info.ObstacleLst[j].Type == _info.ObstacleLst[i].Type)
                {
                    count++;
                }
            }
            PoolManager.Instance.Preload(GetObstaclePath(_info.ObstacleLst[i].Type), count);
        }
        PoolManager.Instance.Preload(COIN_PATH, _info.CoinPosLst.Count);
        PoolManager.Instance.Preload(GetRoadPath(_info.ShapeType), 1);
    }

    public void PreloadBendRoad(RoadInfo _info)
    {
        if (_info.HaveBendRoad)
        {
            PoolManager.Instance.Preload(GetBendRoadPath(_info.BendRoad), 1);
        }
    }

    /// <summary>
    /// Back to the pool (or destroyed, if the pool did not make it).
    /// </summary>
    public void RecycleGameObject(GameObject _obj)
    {
        PoolManager.Instance.Recycle(_obj);
    }

    /// <summary>
    /// A road piece from _startZ to _startZ + _length: a ground box 1 deep with its top at ROAD_TOP.
    /// </summary>
    public GameObject CreateRoad(RoadShapeType _type, float _startZ, float _length)
    {
        return layRoad(GetRoadPath(_type), _startZ, _length);
    }

    private GameObject layRoad(string _path, float _startZ, float _length)
    {
        GameObject road = PoolManager.Instance.Spawn(_path);
        road.tag = CommonStr.Instance.RoadStr;
        road.transform.position = new Vector3(0, 0, _startZ);
        BoxCollider box = getBox(road);
        box.isTrigger = false;
        box.center = new Vector3(0, ROAD_TOP - 0.5f, _length / 2);
        box.size = new Vector3(ROAD_WIDTH, 1f, _length);
        return road;
    }

    /// <summary>
    /// A bend piece of BEND_ROAD_LENGTH from _startZ; its child "FollowPoint" marks its far end.
    /// </summary>
    public GameObject CreateBendRoad(string _name, float _startZ)
    {
        GameObject bend = layRoad(GetBendRoadPath(_name), _startZ, BEND_ROAD_LENGTH);
        Transform point = bend.transform.Find("FollowPoint");
        if (point == null)
        {
            point = new GameObject("FollowPoint").transform;
            point.parent = bend.transform;
        }
        point.localPosition = new Vector3(0, 0, BEND_ROAD_LENGTH);
        return bend;
    }

    /// <summary>
    /// An obstacle of the piece starting at _roadStart, its box standing on the road. An obstacle
    /// script on it is shown again (a hit may have hidden it), watches the hero, gets its lives and
    /// its animation.
    /// </summary>
    public GameObject CreateObstacle(RoadInfo.Obstacle _obstacle, Vector3 _roadStart)
    {
        GameObject obj = PoolManager.Instance.Spawn(GetObstaclePath(_obstacle.Type));
        obj.tag = _obstacle.Tag;
        obj.transform.position = _roadStart + _obstacle.Pos;
        BoxCollider box = getBox(obj);
        box.isTrigger = false;
        box.center = new Vector3(0, _obstacle.Size.y / 2, 0);
        box.size = _obstacle.Size;
        box.enabled = true;

        RoadHelpCollider help = obj.GetComponent<RoadHelpCollider>();
        if (help == null)
        {
            help = obj.AddComponent<RoadHelpCollider>();
        }
        help.Reset();

        ObstacleBase obstacle = obj.GetComponent<ObstacleBase>();
        if (obstacle != null)
        {
            if (obstacle.ThisRoot != null)
            {
                obstacle.ThisRoot.SetActive(true);
            }
            obstacle.SetDestTrans(RoleControl.m_pIns.transform, _obstacle.Life);
            // The holders pick how their plush pieces come (at once or as the hero nears).
            obj.SendMessage("msg_setAnimType", AnimType.Rand, SendMessageOptions.DontRequireReceiver);
        }
        return obj;
    }

    /// <summary>
    /// A coin at _pos: a trigger box (the Coin puts itself on the coin layer).
    /// </summary>
    public GameObject CreateCoin(Vector3 _pos)
    {
        GameObject coin = PoolManager.Instance.Spawn(COIN_PATH);
        if (coin.GetComponent<Coin>() == null)
        {
            coin.AddComponent<Coin>();
        }
        coin.tag = CommonStr.Instance.CoinStr;
        coin.transform.position = _pos;
        BoxCollider box = getBox(coin);
        box.isTrigger = true;
        box.center = Vector3.zero;
        box.size = Vector3.one;
        return coin;
    }

    private static BoxCollider getBox(GameObject _obj)
    {
        BoxCollider box = _obj.GetComponent<BoxCollider>();
        if (box == null)
        {
            box = _obj.AddComponent<BoxCollider>();
        }
        return box;
    }
}
