/*
 * Pairs a scene GameObject with a RoadID; Destroy removes the object from the scene, while Clear
 * only drops the reference.
 */
using UnityEngine;

public class CreateRoadInfo
{
    public GameObject m_Obj;
    public RoadID _ID;

    public CreateRoadInfo()
    {
        Clear();
    }
    public RoadID m_ID
    {
        get
        {
            return _ID;
        }
        set
        {
            _ID = value;
        }
    }

    public void Destroy()
    {
        if (m_Obj != null)
        {
            GameObject.Destroy(m_Obj);
        }
        m_Obj = null;
        m_ID = RoadID.RoadID_None;
    }

    public void Clear()
    {
        m_Obj = null;
        m_ID = RoadID.RoadID_None;
    }
    /// <summary>
    /// Copies references only, so both holders share one GameObject, and Destroy on either removes
    /// it for both.
    /// </summary>
    public void Copy(CreateRoadInfo info)
    {
        m_ID = info.m_ID;
        m_Obj = info.m_Obj;
    }
}
