/*
 * Spawns and recycles BaoZhen objects by BaoZhenType. Prefabs load lazily from Resources;
 * GetFromPool reuses a pooled instance or instantiates a prefab, and CacheRecycle resets, hides
 * and stores an instance under a root object made in Awake. The three sequence builders share
 * baoZhenLst, which init tops up with the non-NONE enum values; they remove entries as they pick,
 * so each starts with init. Awake must run before any of this, since it sets m_pIns and the root.
 */
using UnityEngine;
using System.Collections.Generic;
using MyTools;

public class BaoZhenManager : MonoBehaviour
{
    private Transform _root;

    private BaoZhen baiduBearPrefab;
    private BaoZhen helloKittyPrefab;
    private BaoZhen candyPrefab;
    private BaoZhen pandaPrefab;

    /// <summary>
    /// Static handle set in Awake; it is null until this component has woken.
    /// </summary>
    public static BaoZhenManager m_pIns = null;

    // Use this for initialization
    void Awake()
    {
        m_pIns = this;

        // Recycled objects are parented under this scene object.
        _root = new GameObject("zzzObstacleRoot").transform;
    }

    private Transform root { get { return _root; } }

    /// <summary>
    /// Loads once and keeps the result; if the load yields null, the next get tries again.
    /// </summary>
    public BaoZhen BaiduBearPrefab
    {
        get 
        {
            if (baiduBearPrefab == null)
            {
                baiduBearPrefab = Resources.Load<BaoZhen>("Prefabs/BaoZhen/BaiduBear");
            }
            return baiduBearPrefab;
        }
    }

    public BaoZhen HelloKittyPrefab
    {
        get
        {
            if (helloKittyPrefab == null)
            {
                helloKittyPrefab = Resources.Load<BaoZhen>("Prefabs/BaoZhen/HelloKitty");
            }
            return helloKittyPrefab;
        }
    }

    public BaoZhen CandyPrefab
    {
        get 
        {
            if (candyPrefab == null)
            {
                candyPrefab = Resources.Load<BaoZhen>("Prefabs/BaoZhen/Candy");
            }
            return candyPrefab;
        }
    }

    public BaoZhen PandaPrefab
    {
        get
        {
            if (pandaPrefab == null)
            {
                pandaPrefab = Resources.Load<BaoZhen>("Prefabs/BaoZhen/Panda");
            }
            return pandaPrefab;
        }
    }

    private IList<BaoZhenType> baoZhenLst;
    /// <summary>
    /// Refills the shared type list only when it has fewer entries than the enum's name count minus
    /// one, so a partly emptied list gets every missing non-NONE type back without duplicates.
    /// </summary>
    void init()
    {
        if (baoZhenLst == null)
        {
            baoZhenLst = new List<BaoZhenType>();
        }
        string[] names = System.Enum.GetNames(typeof(BaoZhenType));
        if (baoZhenLst.Count < names.Length - 1)
        {
            for (int i = 0; i < names.Length; i++)
            {
                // Converts each enum name back to its value through the MyTools extension.
                BaoZhenType type = names[i].Convert2EnumType<BaoZhenType>();
                if (type != BaoZhenType.NONE && !baoZhenLst.Contains(type))
                {
                    baoZhenLst.Add(type);
                }
            }
        }
    }

    /// <summary>
    /// 教学检查点， 产出比较特殊
    /// 除糖果外的各种包子随机排列，
    /// 倒数第二个为糖果
    /// </summary>
    /// <returns></returns>
    public Queue<BaoZhen> GetBaoZhen4Tuteng()
    {
        init();

        // Candy is taken out so the random loop never picks it; it is placed by hand just before
        // the last entry.
        baoZhenLst.Remove(BaoZhenType.Candy);

        Queue<BaoZhen> retVal = new Queue<BaoZhen>();
        // Picks at random until one type is left. With three non-Candy types, two are enqueued in
        // random order, then Candy, then the remaining one, and the list ends empty for the next
        // init to refill. At least one non-Candy type must exist, or the index on the final pick
        // fails.
        while (baoZhenLst.Count > 1)
        {
            int i = UnityEngine.Random.Range(0, baoZhenLst.Count);
            retVal.Enqueue(GetFromPool(baoZhenLst[i]));
            baoZhenLst.RemoveAt(i);
        }

        retVal.Enqueue(GetFromPool(BaoZhenType.Candy));
        retVal.Enqueue(GetFromPool(baoZhenLst[0]));
        baoZhenLst.RemoveAt(0);

        return retVal;
    }

    /// <summary>
    /// 控制最开始两个包的产出
    /// 两个包随机且类型不同
    /// </summary>
    /// <returns></returns>
    public KeyValuePair<BaoZhen, BaoZhen> GetFirst2BaoZhen()
    {
        init();
        // The first pick is removed so the second is always a different type; the second stays in
        // the list. Needs at least two types.
        int randomIndex = UnityEngine.Random.Range(0, baoZhenLst.Count);
        BaoZhen first = GetFromPool(baoZhenLst[randomIndex]);
        baoZhenLst.RemoveAt(randomIndex);
        randomIndex = UnityEngine.Random.Range(0, baoZhenLst.Count);
        BaoZhen second = GetFromPool(baoZhenLst[randomIndex]);
        return new KeyValuePair<BaoZhen, BaoZhen>(first, second);
    }

    /// <summary>
    /// emoji使用- -
    /// </summary>
    /// <returns></returns>
    public BaoZhen Random1BaoZhen()
    {
        init();

        // Does not remove the chosen type from the list.
        return GetFromPool(baoZhenLst[UnityEngine.Random.Range(0, baoZhenLst.Count)]);
    }

    /// <summary>
    /// Idle instances per type, reused front first.
    /// </summary>
    IDictionary<BaoZhenType, IList<BaoZhen>> cachePool = new Dictionary<BaoZhenType, IList<BaoZhen>>();

    public BaoZhen GetFromPool(BaoZhenType _type)
    {
        BaoZhen retVal = null;
        // A pooled instance is re-initialised and handed out; only new instances get the
        // SetDestTrans call below.
        if (cachePool.ContainsKey(_type) && cachePool[_type] != null && cachePool[_type].Count > 0)
        {
            BaoZhen fisrt = cachePool[_type][0];
            cachePool[_type].RemoveAt(0);
            fisrt.Init();
            retVal = fisrt;
        }
        else
        {
            // Any type other than BaiduBear, Candy or HelloKitty falls through to the Panda
            // prefab.
            if (_type == BaoZhenType.BaiduBear)
            {
                retVal = Instantiate(BaiduBearPrefab);
            }
            else if (_type == BaoZhenType.Candy)
            {
                retVal = Instantiate(CandyPrefab);
            }
            else if (_type == BaoZhenType.HelloKitty)
            {
                retVal = Instantiate(HelloKittyPrefab);
            }
            else
            {
                retVal = Instantiate(PandaPrefab);
            }
            retVal.SetDestTrans(null, int.MaxValue);
        }
        return retVal;
    }

    /// <summary>
    /// Null is ignored. No duplicate check is made, so recycling the same object twice stores it
    /// twice.
    /// </summary>
    public void CacheRecycle(BaoZhen _obj, bool _hideRoot = true)
    {
        if (null == _obj)
        {
            return;
        }


        _obj.Reset(_hideRoot);
        _obj.transform.parent = root;
        _obj.gameObject.SetActive(false);

        if (!cachePool.ContainsKey(_obj.BZType))
        {
            IList<BaoZhen> lst = new List<BaoZhen>();
            lst.Add(_obj);
            cachePool.Add(_obj.BZType, lst);
        }
        else
        {
            // A null list under an existing key is replaced before adding.
            if (cachePool[_obj.BZType] == null)
            {
                cachePool[_obj.BZType] = new List<BaoZhen>();
            }
            cachePool[_obj.BZType].Add(_obj);
        }
    }
}
