using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// "New outfit got" popup ("GetClothesSuccessPopTip"). While it is up (IsInited), SuitManager
/// queues further unlocks here; each close replays the next one, which shows this tip again.
/// </summary>
public class ExchangeClothSuccessTip : MonoBehaviour
{
    [SerializeField] private UISprite clothIcon;
    [SerializeField] private UILabel clothNameTxt;

    private readonly Queue<Action> pendingUnlocks = new Queue<Action>();

    public bool IsInited { get; private set; }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void InitAndShow(int _role, CLOTH_INDEX_TYPE _type)
    {
        Cloth _cloth = Singleton<ClothInfo>.Instance.GetClothInfo(_role, _type);
        // Heroes from 6 on have their outfit pictures in the second atlas, as on the buy tip.
        clothIcon.SetAtlas(Singleton<SuitManager>.Instance.GetRoleTypeBySuitType(_cloth.ClothType) >= HeroType.MeiXian ? ATLAS_TYPE.SUIT_BIG_ICON2 : ATLAS_TYPE.SUIT_BIG_ICON1);
        clothIcon.spriteName = "Big_" + _cloth.ClothType;
        clothNameTxt.SetText(RolePropertyManager.m_pIns.GetRoleName(_role) + "的" + _cloth.ClothName);
        IsInited = true;
        Show(true);
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    public void RegistCallback(int _role, CLOTH_INDEX_TYPE _type, bool _isDress, Action<int, CLOTH_INDEX_TYPE, bool> _callBack)
    {
        pendingUnlocks.Enqueue(() => _callBack(_role, _type, _isDress));
    }

    public void Invoke_CloseClothesSuccessPop()
    {
        IsInited = false;
        Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
        if (pendingUnlocks.Count > 0)
        {
            pendingUnlocks.Dequeue()();
        }
    }
}
