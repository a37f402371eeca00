using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenery the run opens in (Prefabs/SceneStart/&lt;RoadShapeType&gt;), one copy per shape,
/// kept for the next run. Init shows the one of the first road's shape at the hero's start and
/// tells the listeners (ConditionController sets the theme) the shape.
/// </summary>
public class ScenStartController
{
    public event Action<RoadShapeType> OnStartSceneTypeChangeEvent;

    private IDictionary<RoadShapeType, GameObject> sceneStartObjMap = new Dictionary<RoadShapeType, GameObject>();

    public RoadShapeType CurStartSceneType
    {
        get;
        private set;
    }

    public GameObject CurSceneStartObj
    {
        get;
        private set;
    }

    public void Init(RoadShapeType _type, Transform _startTrans)
    {
        if (CurSceneStartObj != null)
        {
            CurSceneStartObj.SetActive(false);
        }

        GameObject obj;
        if (!sceneStartObjMap.TryGetValue(_type, out obj))
        {
            obj = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/SceneStart/" + _type.ToString()));
            sceneStartObjMap[_type] = obj;
        }
        obj.transform.position = _startTrans.position;
        obj.transform.rotation = _startTrans.rotation;
        obj.SetActive(true);
        CurSceneStartObj = obj;

        // Raised on every Init, so the theme is set for the first run as well.
        CurStartSceneType = _type;
        ChangeSceneType(_type);
    }

    /// <summary>
    /// The road under the hero has changed shape: the listeners set its theme.
    /// </summary>
    public void ChangeSceneType(RoadShapeType _type)
    {
        if (OnStartSceneTypeChangeEvent != null)
        {
            OnStartSceneTypeChangeEvent(_type);
        }
    }
}
