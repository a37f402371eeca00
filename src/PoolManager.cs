using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the run's reusable objects (road pieces, obstacles, coins, effects) by prefab path.
/// Spawn takes a parked copy or makes a new one; Recycle parks a copy inactive under one root;
/// Destroy empties the pool.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager Instance = null;

    private Transform root;
    // Parked copies by prefab path.
    private IDictionary<string, Stack<GameObject>> poolMap = new Dictionary<string, Stack<GameObject>>();
    // The prefab path of every copy the pool made.
    private IDictionary<GameObject, string> pathMap = new Dictionary<GameObject, string>();

    void Awake()
    {
        Instance = this;
        root = new GameObject("zzzPoolRoot").transform;
    }

    /// <summary>
    /// A live copy of the prefab at _path, at the scene root.
    /// </summary>
    public GameObject Spawn(string _path)
    {
        Stack<GameObject> stack;
        GameObject obj = null;
        if (poolMap.TryGetValue(_path, out stack))
        {
            // Copies destroyed from outside are skipped.
            while (stack.Count > 0 && obj == null)
            {
                obj = stack.Pop();
            }
        }
        if (obj == null)
        {
            obj = create(_path);
        }
        obj.transform.parent = null;
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// Parks a copy for reuse. An object the pool did not make is destroyed.
    /// </summary>
    public void Recycle(GameObject _obj)
    {
        string path;
        if (_obj == null)
        {
            return;
        }
        if (!pathMap.TryGetValue(_obj, out path))
        {
            GameObject.Destroy(_obj);
            return;
        }
        Stack<GameObject> stack = getStack(path);
        if (stack.Contains(_obj))
        {
            return;
        }
        _obj.SetActive(false);
        _obj.transform.parent = root;
        stack.Push(_obj);
    }

    /// <summary>
    /// Makes parked copies until _count of the prefab wait in the pool.
    /// </summary>
    public void Preload(string _path, int _count)
    {
        Stack<GameObject> stack = getStack(_path);
        while (stack.Count < _count)
        {
            GameObject obj = create(_path);
            obj.SetActive(false);
            obj.transform.parent = root;
            stack.Push(obj);
        }
    }

    public bool IsPooled(GameObject _obj)
    {
        return _obj != null && pathMap.ContainsKey(_obj);
    }

    /// <summary>
    /// Destroys every parked copy and forgets the live ones (recycling one later destroys it).
    /// </summary>
    public void Destroy()
    {
        foreach (KeyValuePair<string, Stack<GameObject>> pair in poolMap)
        {
            foreach (GameObject obj in pair.Value)
            {
                if (obj != null)
                {
                    GameObject.Destroy(obj);
                }
            }
        }
        poolMap.Clear();
        pathMap.Clear();
    }

    private GameObject create(string _path)
    {
        GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>(_path));
        obj.name = _path.Substring(_path.LastIndexOf('/') + 1);
        pathMap[obj] = _path;
        return obj;
    }

    private Stack<GameObject> getStack(string _path)
    {
        Stack<GameObject> stack;
        if (!poolMap.TryGetValue(_path, out stack))
        {
            stack = new Stack<GameObject>();
            poolMap[_path] = stack;
        }
        return stack;
    }
}
