using UnityEngine;
using GameLogicNew.ItemLogic;

/// <summary>
/// The items working on the hero during a run: dash, shield, magnet, high jump, plane, HP. AddItem
/// applies one with the effect value of its current level (ItemConfig's EffectValue: seconds, HP
/// or collisions blocked); the timed ones run down while the run goes on.
/// </summary>
public class RoleLogic : MonoBehaviour
{
    public static RoleLogic m_pIns = null;

    // The begin item that raises the max HP (ChipType.IBMoreHP).
    public const int IB_MORE_HP = 11;

    public float DashTime { get; private set; }
    public float MagnetTime { get; private set; }
    public float HighJumpTime { get; private set; }
    public int ShieldCount { get; private set; }

    void Awake()
    {
        m_pIns = this;
    }

    public bool IsDashing
    {
        get { return DashTime > 0; }
    }

    public bool IsHighJump
    {
        get { return HighJumpTime > 0; }
    }

    public bool HasShield
    {
        get { return ShieldCount > 0; }
    }

    public void Reset()
    {
        DashTime = 0;
        MagnetTime = 0;
        HighJumpTime = 0;
        ShieldCount = 0;
    }

    private float effectValue(int _itemType)
    {
        ItemClassManager manager = ItemClassManager.m_pIns;
        return ((ItemInfoAdvance)manager.ItemConfigObj.ItemConfigMap[_itemType][manager.GetCurLevel(_itemType)]).EffectValue;
    }

    public void AddItem(int _itemType)
    {
        float value = effectValue(_itemType);
        switch (_itemType)
        {
            case ItemType.IBDash:
            case ItemType.ICPDash:
                DashTime = Mathf.Max(DashTime, value);
                RoleControl.m_pIns.StartDash();
                break;
            case IB_MORE_HP:
                RoleRunLogic.m_pIns.AddMaxHP((int)value);
                break;
            case ItemType.IBPlane:
            case ItemType.ICPPlane:
                FlyControl.m_pIns.StartFly();
                break;
            case ItemType.ICPHealHP:
                RoleRunLogic.m_pIns.HealHP((int)value);
                break;
            case ItemType.ICPShield:
                ShieldCount += (int)value;
                break;
            case ItemType.ICPMagnet:
                MagnetTime = Mathf.Max(MagnetTime, value);
                RoleRunLogic.m_pIns.SetEnableSorbCoin(true);
                break;
            case ItemType.ICPJump:
                HighJumpTime = Mathf.Max(HighJumpTime, value);
                break;
            default:
                // Box and lottery chances picked up on the road go to the stock.
                ItemClassManager.m_pIns.GetItem(_itemType, (int)value, true);
                break;
        }
        EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_POWERUP, RoleControl.m_pIns.transform.position, RoleControl.m_pIns.transform.rotation, true);
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    /// <summary>
    /// A collision is blocked by the shield: true, and one block is used.
    /// </summary>
    public bool UseShield()
    {
        if (ShieldCount <= 0)
        {
            return false;
        }
        ShieldCount--;
        return true;
    }

    void Update()
    {
        if (RoleControl.m_pIns == null || !RoleControl.m_pIns.IsRunning)
        {
            return;
        }
        float dt = Time.deltaTime;
        if (DashTime > 0)
        {
            DashTime -= dt;
            if (DashTime <= 0)
            {
                DashTime = 0;
                RoleControl.m_pIns.EndDash();
            }
        }
        if (MagnetTime > 0)
        {
            MagnetTime -= dt;
            if (MagnetTime <= 0)
            {
                MagnetTime = 0;
                RoleRunLogic.m_pIns.SetEnableSorbCoin(false);
            }
        }
        if (HighJumpTime > 0)
        {
            HighJumpTime = Mathf.Max(0, HighJumpTime - dt);
        }
    }
}
