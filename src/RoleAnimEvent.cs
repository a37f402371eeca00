using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On a hero model: its animation control, renderers, laser effect, the point the model stands on
/// and the root of its HP tip. A cloth change gives the animation control the suit's animation
/// names and plays the idle one.
/// </summary>
public class RoleAnimEvent : MonoBehaviour
{
    public GameObject m_LaserEffect;
    public Transform m_RolePosObj;
    public Transform HPTipRootTrans;
    // The anim event receiver of the model (this one unless the scene sets another).
    [HideInInspector]
    public RoleAnimEvent m_RoleAnimEvent;

    private DynamicAnimControl4Hero _curAnimDynamic;
    public DynamicAnimControl4Hero CurAnimDynamic
    {
        get
        {
            if (null == _curAnimDynamic)
            {
                _curAnimDynamic = GetComponent<DynamicAnimControl4Hero>();
                if (null == _curAnimDynamic)
                {
                    _curAnimDynamic = gameObject.AddComponent<DynamicAnimControl4Hero>();
                }
            }
            return _curAnimDynamic;
        }
    }

    void Awake()
    {
        if (null == m_RoleAnimEvent)
        {
            m_RoleAnimEvent = this;
        }
    }

    /// <summary>
    /// Every renderer of the model, the inactive ones too.
    /// </summary>
    public List<Renderer> GetModelRendererLst()
    {
        return new List<Renderer>(GetComponentsInChildren<Renderer>(true));
    }

    public void SwitchCloth(IHeroAnim _suit)
    {
        CurAnimDynamic.SetHeroAnim(_suit);
        CurAnimDynamic.CrossFade(_suit.GetIdleAnim());
    }
}
