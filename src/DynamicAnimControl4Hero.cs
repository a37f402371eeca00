using UnityEngine;

/// <summary>
/// Plays a hero model's animations by name on the model's Animation, at the speed set for each
/// clip. HeroAnim gives the names that depend on the suit worn.
/// </summary>
public class DynamicAnimControl4Hero : MonoBehaviour
{
    public IHeroAnim HeroAnim { get; private set; }
    public string CurAnimName { get; private set; }

    private Animation _anim;
    private Animation anim
    {
        get
        {
            if (null == _anim)
            {
                _anim = GetComponentInChildren<Animation>();
                if (null == _anim)
                {
                    _anim = gameObject.AddComponent<Animation>();
                }
            }
            return _anim;
        }
    }

    void Awake()
    {
        HeroAnim = GetComponent<IHeroAnim>();
    }

    public void SetHeroAnim(IHeroAnim _heroAnim)
    {
        HeroAnim = _heroAnim;
    }

    public void CrossFade(string _animName)
    {
        CurAnimName = _animName;
        anim.CrossFade(_animName);
    }

    /// <summary>
    /// Plays _animName at _speed (1 is the clip's own speed).
    /// </summary>
    public void CrossFade(string _animName, float _speed)
    {
        anim[_animName].speed = _speed;
        CrossFade(_animName);
    }

    public bool IsPlaying(string _animName)
    {
        return anim.IsPlaying(_animName);
    }
}
