using UnityEngine;

/// <summary>
/// An animated character of a boss level. Its Character takes the weapon's damage; at 0 HP it
/// plays "Die" (or hides, without an animation) and Character becomes null.
/// </summary>
public class AnimaController : MonoBehaviour
{
    public int HP = 3;

    public AnimaCharacter Character
    {
        get;
        private set;
    }

    public class AnimaCharacter
    {
        private AnimaController owner;

        public int HP
        {
            get;
            private set;
        }

        public AnimaCharacter(AnimaController _owner, int _hp)
        {
            owner = _owner;
            HP = _hp;
        }

        /// <summary>
        /// A hit effect at _point, where the weapon met the character.
        /// </summary>
        public void Damage(int _damage, Vector3 _point)
        {
            HP = Mathf.Max(0, HP - _damage);
            EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE, _point, Quaternion.identity, true);
            if (HP == 0)
            {
                owner.die();
            }
        }
    }

    void OnEnable()
    {
        Character = new AnimaCharacter(this, HP);
    }

    private void die()
    {
        Character = null;
        if (animation != null)
        {
            animation.Play("Die");
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
