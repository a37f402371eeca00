using UnityEngine;

/// <summary>
/// On a hero model shown on the menus: the poses it plays there (idle, and the parent-child
/// result's win and fail poses). BHMother holds her S-suit weapon in the fail pose.
/// </summary>
[RequireComponent(typeof(Animation))]
public class CharacterPanelRolePossAnim : MonoBehaviour
{
    private int roleId;
    private bool isNpc;

    private Animation anim
    {
        get { return GetComponent<Animation>(); }
    }

    private HeroSuitManager heroSuit
    {
        get { return GetComponent<HeroSuitManager>(); }
    }

    private string idleAnim
    {
        get { return heroSuit != null ? heroSuit.GetIdleAnim() : "Idle"; }
    }

    private bool isSSuit
    {
        get { return heroSuit != null && heroSuit.CurClothIndexType == CLOTH_INDEX_TYPE.FOURTH; }
    }

    public void Init(int _roleId, bool _isNpc)
    {
        roleId = _roleId;
        isNpc = _isNpc;
        anim.Play(idleAnim);
    }

    public void SetQinZi(int _roleId, bool _isNpc)
    {
        roleId = _roleId;
        isNpc = _isNpc;
        anim.Play("Win");
    }

    public void SetQinZiFail(int _roleId, bool _isNpc)
    {
        roleId = _roleId;
        isNpc = _isNpc;
        anim.Play("Fail");
        if (roleId == HeroType.BHMother && heroSuit != null)
        {
            heroSuit.SwitchWeaponInHand(isSSuit);
        }
    }

    public void ResetQinZi()
    {
        RestoreWeaponInHand();
        anim.Play(idleAnim);
    }

    /// <summary>
    /// Takes a weapon held in the fail pose out of the hand again.
    /// </summary>
    public void RestoreWeaponInHand()
    {
        if (roleId == HeroType.BHMother && heroSuit != null)
        {
            heroSuit.RestoreWeaponInHand(isSSuit);
        }
    }
}
