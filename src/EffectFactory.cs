using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the run's effects from Prefabs/Effect/&lt;EFFECT_TYPE&gt;. An auto-recycled effect comes
/// from the pool and goes back by itself after EFFECT_LIFE seconds; any other is a new copy the
/// caller destroys.
/// </summary>
public class EffectFactory : MonoBehaviour
{
    public static EffectFactory m_pInstance = null;

    // Seconds an auto-recycled effect stays out.
    public const float EFFECT_LIFE = 2f;
    // Copies of each effect Preload parks in the pool.
    public const int PRELOAD_COUNT = 3;

    private List<KeyValuePair<GameObject, float>> liveEffectLst = new List<KeyValuePair<GameObject, float>>();

    void Awake()
    {
        m_pInstance = this;
    }

    public static string GetEffectPath(EFFECT_TYPE _type)
    {
        return "Prefabs/Effect/" + _type.ToString();
    }

    public GameObject CreateEffect(EFFECT_TYPE _type)
    {
        return CreateEffect(_type, true);
    }

    public GameObject CreateEffect(EFFECT_TYPE _type, bool _autoRecycle)
    {
        return CreateEffect(_type, Vector3.zero, Quaternion.identity, _autoRecycle);
    }

    public GameObject CreateEffect(EFFECT_TYPE _type, Vector3 _pos, Quaternion _rot, bool _autoRecycle)
    {
        GameObject effect;
        if (_autoRecycle)
        {
            effect = PoolManager.Instance.Spawn(GetEffectPath(_type));
            liveEffectLst.Add(new KeyValuePair<GameObject, float>(effect, Time.time + EFFECT_LIFE));
        }
        else
        {
            effect = GameObject.Instantiate(Resources.Load<GameObject>(GetEffectPath(_type)));
        }
        effect.transform.position = _pos;
        effect.transform.rotation = _rot;
        return effect;
    }

    /// <summary>
    /// Parks PRELOAD_COUNT copies of every effect in the pool.
    /// </summary>
    public void Preload()
    {
        foreach (EFFECT_TYPE type in System.Enum.GetValues(typeof(EFFECT_TYPE)))
        {
            PoolManager.Instance.Preload(GetEffectPath(type), PRELOAD_COUNT);
        }
    }

    void Update()
    {
        // Effects whose time is up go back to the pool; ones destroyed meanwhile are dropped.
        for (int i = liveEffectLst.Count - 1; i >= 0; i--)
        {
            GameObject effect = liveEffectLst[i].Key;
            if (effect == null)
            {
                liveEffectLst.RemoveAt(i);
            }
            else if (Time.time >= liveEffectLst[i].Value)
            {
                liveEffectLst.RemoveAt(i);
                PoolManager.Instance.Recycle(effect);
            }
        }
    }
}
