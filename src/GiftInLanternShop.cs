/*
 * Shows one lantern-shop gift and trades lanterns for it. InitGiftShow must run first, because it
 * stores the owning panel and the LanternShop record that Invoke_GiftExchange reads for the cost
 * and for up to three rewards. After an exchange the panel rebinds its gift list and refreshes the
 * lantern count.
 */
using System;
using UnityEngine;

public class GiftInLanternShop : MonoBehaviour
{

	[SerializeField]
	private int itemIndex;
	[SerializeField]
	private UILabel needLantern;
	[SerializeField]
	private UILabel giftName;
	[SerializeField]
	private UILabel giftDesc;
	[SerializeField]
	private UISprite giftIcon;
	private int index;


	public void InitGiftShow(LanternShopPanelLogic _lanternShopPanelLogic, int _index)
	{
		lanternShopPanelLogic = _lanternShopPanelLogic;
		index = _index;


		// The record is looked up by the inspector-set itemIndex, while _index is only stored. A
		// LanternNum of 5 shows as "X5".
		lanternItem = Singleton<LanternShopInfo>.Instance.GetLanternShopInfo(itemIndex);
		needLantern.SetText(("X" + lanternItem.LanternNum.ToString()).ToString());
		giftName.SetText(lanternItem.GiftName);
        string str = string.Empty;
		// WHEEL_CONTI_NATION (ChipType.None in slot 1) marks an empty gift slot. If slot 1 is empty
		// the text starts with a comma, e.g. ",B*2".
		if (lanternItem.GiftContent1 != ChipType.None)
		{
			str += EnumTool.GetDesc(lanternItem.GiftContent1) + "*" + lanternItem.ContentNum1;
		}
		if (lanternItem.GiftContent2 != StudyItemType.WHEEL_CONTI_NATION)
		{
			str = str + "," + EnumTool.GetDesc(lanternItem.GiftContent2) + "*" + lanternItem.ContentNum2;
		}
		if (lanternItem.GiftContent3 != StudyItemType.WHEEL_CONTI_NATION)
		{
			str = str + "," + EnumTool.GetDesc(lanternItem.GiftContent3) + "*" + lanternItem.ContentNum3;
		}
		giftDesc.SetText(str);
		// The name is trimmed because the configured text is used directly as the sprite name.
		giftIcon.spriteName=lanternItem.IconName.Trim();
		giftIcon.MakePixelPerfect();
	}


	public void Invoke_GiftExchange()
	{
		// Equal counts pass, e.g. 5 owned against a cost of 5.
		if (GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount >= lanternItem.LanternNum)
		{

            GameRunningData.m_pIns.LanternExchange(StudyItemType.LANTERN, lanternItem.LanternNum);


			if (lanternItem.BuyOnce)
			{
				// One-time gifts are flagged under the key "Gifts"+Index, e.g. "Gifts3", before
				// the panel re-initialises its exchange state.
				LocalInfoLogic.m_pIns.SetInt("Gifts" + lanternItem.Index, 1);
				lanternShopPanelLogic.GiftsExchangeStateInit();
				lanternShopPanelLogic.Invoke_SpringFestivalGift();
                
			}

			if (lanternItem.GiftContent1 != ChipType.None)
			{
				GameRunningData.m_pIns.AcceptReward(lanternItem.GiftContent1, lanternItem.ContentNum1);
			}
			if (lanternItem.GiftContent2 != StudyItemType.WHEEL_CONTI_NATION)
			{
				GameRunningData.m_pIns.AcceptReward(lanternItem.GiftContent2, lanternItem.ContentNum2);
			}
			if (lanternItem.GiftContent3 != StudyItemType.WHEEL_CONTI_NATION)
			{
				GameRunningData.m_pIns.AcceptReward(lanternItem.GiftContent3, lanternItem.ContentNum3);
			}
            
			lanternShopPanelLogic.Bind(Singleton<LanternShopInfo>.Instance.GetGiftMap(itemIndex));
			lanternShopPanelLogic.RefreshLanternNum();
		}
		else
		{
			// With too few lanterns, ShowExPanel gets an empty string, and the button sound below
			// plays on both paths.
			lanternShopPanelLogic.ShowExPanel(string.Empty);
		}
		SoundController.m_pIns.PlaySoundByName("Button");
	}


	private LanternShopPanelLogic lanternShopPanelLogic;
	private LanternShop lanternItem;
}
