/*
 * One suit entry in the lantern shop. InitSuitShow loads the shop record picked by the serialized
 * itemIndex and fills the name, icon, price and suit description. Invoke_ClothesExchange spends
 * lanterns to unlock that suit and sends analytics events, or else opens the exchange panel when
 * the lantern count falls short.
 */
using UnityEngine;
using System;

public class SuitItemInLanternShop : MonoBehaviour
{
    [SerializeField]
    private int itemIndex;

    public UILabel GiftNameTxt;
    public UILabel SuitDescTxt;
    public UISprite SuitIcon;
    public UILabel ClothesPriceText;

    private int index;

    private LanternShopPanelLogic lanternShopPanelLogic;
    private LanternShop lanternItem;

    public void InitSuitShow(LanternShopPanelLogic _lanternShopPanelLogic, LanternLogic _lanternLogic, int _index)
    {
        lanternShopPanelLogic = _lanternShopPanelLogic;
        index = _index;
        // The record comes from the inspector-set itemIndex; the _index argument is only stored.
        lanternItem = Singleton<LanternShopInfo>.Instance.GetLanternShopInfo(itemIndex);

        ExMethod.SetText(GiftNameTxt, lanternItem.GiftName);
        lanternShopPanelLogic.SetAtlas(ref SuitIcon, lanternItem.GiftContent1);
        // The icon name is trimmed because it is used as a sprite name.
        SuitIcon.spriteName = lanternItem.IconName.Trim();
        ExMethod.SetText(ClothesPriceText, "X" + lanternItem.LanternNum);
        ExMethod.SetText(SuitDescTxt, Singleton<ClothInfo>.Instance.GetClothInfo(lanternItem.GiftContent1).ClothDesc);
    }

    public void Invoke_ClothesExchange()
    {
        // A lantern count equal to the price is enough.
        if (GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount >= lanternItem.LanternNum)
        {
            // The lanterns are deducted and the displayed count refreshed before the suit is
            // unlocked and the exchange state is reset.
            GameRunningData.m_pIns.LanternExchange(StudyItemType.LANTERN, lanternItem.LanternNum);
            lanternShopPanelLogic.RefreshLanternNum();
            Singleton<SuitManager>.Instance.UnlockRoleOneSuit(lanternItem.GiftContent1, false);
            lanternShopPanelLogic.ClothesExchangeStateInit();
            int _role = Singleton<SuitManager>.Instance.GetRoleTypeBySuitType(lanternItem.GiftContent1);
            // The event name joins the owning role's display name and the cloth name with "的".
            string _suitName = (SuitCharacterPanel.m_pInstance.RoleNameMap[_role] + "的" + Singleton<ClothInfo>.Instance.GetClothInfo(lanternItem.GiftContent1).ClothName);
            Singleton<CollectManager>.Instance.CommonEvent(CollectType.BuyNewClotheEvent, new[] { _suitName, "LanternExchange" });
            Singleton<CollectManager>.Instance.OnSelfItem("15", _suitName);
			Singleton<CollectManager>.Instance.CommonEvent(CollectType.SuitIceUnlockSuccess, new[] { _suitName });
        }
        else
        {
            lanternShopPanelLogic.ShowExPanel(string.Empty);
        }
        // The button sound plays in both branches.
        SoundController.m_pIns.PlaySoundByName("Button");
    }


}
