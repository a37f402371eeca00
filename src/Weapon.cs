/*
 * A weapon with a required BoxCollider and Rigidbody that switches between a held state and a
 * thrown state. Init attaches it to a parent as a kinematic trigger carrying an attack value.
 * ThrowAway detaches it and launches it with a physics force along the role's heading, or toward
 * the role's rotate point when a follow point exists. Reset returns it to the kinematic trigger
 * state with its effect off. Once thrown it is a solid collider, and OnCollisionEnter picks a
 * reaction from the tag of what it hits, usually dealing damage and deactivating itself.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class Weapon : MonoBehaviour
{
    /// <summary>
    /// Set only by Init; every damage call below truncates it, or a value derived from it, to int.
    /// </summary>
    public float Attack { get; private set; }
    /// <summary>
    /// Overwritten on each throw with a horizontal vector of length 10.
    /// </summary>
    public Vector3 ForceDirect = new Vector3(0, 0, 10);
    /// <summary>
    /// ThrowAway multiplies by ForceValue - 20, so the default 200 gives 180.
    /// </summary>
    public float ForceValue = 200;
    public WeaponType WeaponType;
    public GameObject WeaponSpecialEffect;
    Transform parentTrans;

	public virtual void ThrowAway(object param = null)
	{
        gameObject.SetActive(true);
        WeaponSpecialEffect.SetActive(true);
		// Zeroing the local position while still parented puts the weapon at the parent's origin,
		// and unparenting afterwards keeps that world spot. With no parent, the rotation set next
		// equals the role's world rotation.
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.parent = null;
		gameObject.transform.localRotation = RoleControl.m_pIns.transform.rotation;
		// Made dynamic so the added force moves it.
		gameObject.rigidbody.isKinematic = false;
		// The default heading is the role's yaw in radians.
		float angle = RoleControl.m_pIns.transform.eulerAngles.y * Mathf.Deg2Rad;
        
        if (Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role != null)
        {
            RoleMoveFollowPoint move = RoleControl.m_pIns.RoleMove;
            Vector3 dir = move.RotatePos - RoleControl.m_pIns.transform.transform.position;
            // The angle from the facing direction to dir, in degrees, turned to dir's side.
            Vector3 forward = RoleControl.m_pIns.transform.forward;
            float cosValue = Mathf.Clamp(Vector3.Dot(forward, dir) / forward.magnitude / dir.magnitude, -1f, 1f);
            // For example, with yaw 0, forward (0,0,1) and dir (1,0,1), cosValue is about 0.707
            // and Acos gives 45 degrees. The cross product's y is +1, so angle becomes 45 degrees
            // in radians and the force points along (7.07, 0, 7.07). The clamp keeps rounding from
            // pushing the cosine outside Acos's domain.
            angle = (RoleControl.m_pIns.transform.eulerAngles.y + Mathf.Sign(Vector3.Cross(forward, dir).y) * Mathf.Acos(cosValue) * Mathf.Rad2Deg) * Mathf.Deg2Rad;
        }

		// Sin for x and Cos for z turn the yaw into a horizontal direction of length 10: yaw 0
		// gives (0,0,10), and yaw 90 gives (10,0,0).
		float x = (float)(10 * System.Math.Sin(angle));
		float z = (float)(10 * System.Math.Cos(angle));
		ForceDirect = new Vector3(x, 0, z);
		// Zeroing velocity first makes the launch independent of earlier motion. The force is the
		// length-10 direction times the current speed times (ForceValue - 20), so 1800 times speed
		// by default.
		gameObject.rigidbody.velocity = Vector3.zero;
		gameObject.rigidbody.AddForce(ForceDirect * (SpeedManager.m_pIns.speed * (ForceValue - 20)));

        // A non-trigger collider is needed for OnCollisionEnter to fire.
        gameObject.collider.isTrigger = false;
	}

    /// <summary>
    /// Reset runs first, so a reused weapon starts unparented with its effect off before it is
    /// attached. As a kinematic trigger, it follows the parent without physics collisions.
    /// </summary>
    public virtual void Init(Transform _parentTrans, float _attack)
    {
        Reset();
        gameObject.SetActive(true);
        gameObject.transform.parent = _parentTrans;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localEulerAngles = Vector3.zero;
        gameObject.rigidbody.isKinematic = true;
        gameObject.collider.isTrigger = true;
        Attack = _attack;
        parentTrans = _parentTrans;

    }
    /// <summary>
    /// Leaves the object's active state alone; callers activate or deactivate it.
    /// </summary>
    public virtual void Reset() 
    {
        gameObject.transform.parent = null;
        gameObject.rigidbody.isKinematic = true;
        gameObject.collider.isTrigger = true;
        WeaponSpecialEffect.SetActive(false);
    }

    /// <summary>
    /// Branches are checked in order and only the first match acts, so an obstacle tag takes
    /// precedence over every tag below.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collisionInfo)
    {
        // Obstacles are tags in GameRunningInfo's set, or tags starting with the car or flower-car
        // strings.
        if (Singleton<GameRunningInfo>.Instance.Contains(collisionInfo.transform.tag) || collisionInfo.transform.tag.StartsWith(CommonStr.Instance.CarStr)
                || collisionInfo.transform.tag.StartsWith(CommonStr.Instance.FlowerCarStr))
        {
            GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE, collider.transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity, false);
            GameObject.Destroy(effect, 1);
            gameObject.SetActive(false);
            // The hit effect and deactivation happen even when the target has no RoadHelpCollider.
            RoadHelpCollider hit = (RoadHelpCollider)collisionInfo.gameObject.GetComponent(typeof(RoadHelpCollider));

            if (hit == null)
            {
                return;
            }
            hit.SetBeHit(true, 1);
        }
        else if (collisionInfo.transform.CompareTag(CommonStr.Instance.DeathStr))
        {
            // Death-tagged objects send the damage to the current boss logic, not to the hit
            // object.
            BossLogicManager.m_pIns.CurBossLogic.BeAttack((int)Attack);
            gameObject.SetActive(false);
        }
        else if (collisionInfo.transform.CompareTag(CommonStr.Instance.Monster))
        {
            ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.BeAttack((int)Attack);
            gameObject.SetActive(false);
        }
        else if (collisionInfo.collider.CompareTag(CommonStr.Instance.BossWeaponStr))
        {
            CanBeAttacked canBeAttacked = collisionInfo.transform.GetComponent<CanBeAttacked>();
            if (canBeAttacked != null)
            {
                canBeAttacked.BeHit((int)Attack, gameObject);
            }
            gameObject.SetActive(false);
        }
        else if (collisionInfo.collider.CompareTag(CommonStr.Instance.PlayerStr))
        {
            // Touching the player does no damage; the collider is toggled off and on, and the
            // weapon stays active.
            this.collider.enabled = false;
            this.collider.enabled = true;
            return;
        }
        else if (collisionInfo.collider.CompareTag(CommonStr.Instance.RivalStr))
        {
            Physics.IgnoreCollision(this.collider, collisionInfo.collider);
            PKControl control = (PKControl)collisionInfo.gameObject.GetComponent(typeof(PKControl));
            // Rival damage is a fifth of Attack, scaled by 0.8 to 1.2, truncated, plus 3, so
            // Attack 50 gives 11 to 15. Collisions with that rival are ignored from then on.
            control.BeAttack((int)(Attack / 5.0f * Random.Range(0.8f, 1.2f)) + 3);
            GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE, transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity, false);
            GameObject.Destroy(effect, 1);
            gameObject.SetActive(false);
        }
        else if (collisionInfo.transform.tag.StartsWith("TriggerEnter"))
        {
            gameObject.SetActive(false);
            return;
        }
        else if (collisionInfo.transform.CompareTag(CommonStr.Instance.BounceTrickStr)
            || collisionInfo.transform.CompareTag(CommonStr.Instance.AccelerateTrickStr)
            || collisionInfo.transform.CompareTag(CommonStr.Instance.DecelerateTrickStr))
        {
            // Trick pads are ignored from then on, and the weapon stays active and keeps flying.
            Physics.IgnoreCollision(collisionInfo.collider, this.collider);
        }
        else if (Singleton<GameModeControl>.Instance.IsInLevelMode() && 
            ExLevelGoalType.IsBoss(Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId).MajorGoal))
        {   
            // In a boss-goal level, only hit objects with an AnimaController react: damage goes to
            // its Character at the first contact point, and the weapon deactivates even when
            // Character is null. Hitting anything without one leaves the weapon active.
            AnimaController control = collisionInfo.transform.GetComponent<AnimaController>();
            if (control != null)
            {
                if (control.Character != null)
                {
                    control.Character.Damage((int)Attack, collisionInfo.contacts[0].point);
                }
                gameObject.SetActive(false);
            }
        }
        else
        {
            // Anything else counts as an obstacle hit, with an effect and deactivation but no
            // damage.
            GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE, collider.transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity, false);
            GameObject.Destroy(effect, 1);
            gameObject.SetActive(false);
        }
    }
}
