using UnityEngine;

/// <summary>
/// On a hero model run by the game (the PK rival): a cloth change gives its animation control the
/// suit's animation names and plays the idle one.
/// </summary>
public class NPCRoleAnimEvent : MonoBehaviour
{
    private DynamicAnimControl4Hero _animDynamic;
    public DynamicAnimControl4Hero AnimDynamic
    {
        get
        {
            if (null == _animDynamic)
            {
                _animDynamic = GetComponent<DynamicAnimControl4Hero>();
                if (null == _animDynamic)
                {
                    _animDynamic = gameObject.AddComponent<DynamicAnimControl4Hero>();
                }
            }
            return _animDynamic;
        }
    }

    public void SwitchCloth(IHeroAnim _suit)
    {
        AnimDynamic.SetHeroAnim(_suit);
        AnimDynamic.CrossFade(_suit.GetIdleAnim());
    }
}
