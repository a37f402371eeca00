/*
 * Shows one upgradeable item with its level, upgrade cost and icon, and performs the upgrade.
 * During step 6 of the level-2 tutorial, only the magnet and then the plane may be upgraded, paid
 * directly from the currency map. Otherwise PowerupLogic decides whether the upgrade is allowed.
 * After an upgrade the view is redrawn, the count of upgradeable items is recomputed, and a short
 * effect plays.
 */
using UnityEngine;
using GameLogicNew.ItemLogic;

// class for buy injury and upgrade item.
public class UpgradeItemInShop : ItemInShopBase
{
	public GameObject ButtonObj;
	public GameObject CurrencyObj;
	public GameObject FullLevelObj;
	
	public UILabel CurLevel;
	public UILabel MaxLevel;
	
	public UISprite ItemIcon;
	
	protected ItemInfo curItemInfo;
	
	public GameObject CouldUpgradeObj;
	
	public override void Init()
	{
		// base.Init is not called; updateInfo draws everything from upgrade costs instead of
		// purchase costs.
		curItemInfo = Singleton<PowerupLogic>.Instance.ItemInfoMap[CurItemType];
		updateInfo();
		
	}
	
	private void updateInfo()
	{
		ItemIcon.SetSpriteDynamic(curItemInfo.AtlasType, curItemInfo.SpriteName, false);
		
		CurrencyNeed = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(CurItemType);
		
		for (int i = 0; i < CurrencyNeed.Length; i++) 
		{
			int index = (int)CurrencyNeed[i].CurrencyType;
			
			if(CurrencyNeed[i].CurrencyValue <= 0)
			{
				CurrencyIconLst[index].enabled = false;
				CurrencyValueLst[index].SetText(string.Empty);
			}
			else
			{
				CurrencyIconLst[index].enabled = true;
				// Unlike the purchase view, the cost is shown without an "X" prefix.
				CurrencyValueLst[index].SetText(CurrencyNeed[i].CurrencyValue);
			}
		}
		
		ItemName.SetText(ItemClassManager.m_pIns.GetItemName(CurItemType));
		ItemDesc.SetText(ItemClassManager.m_pIns.GetItemDesc(CurItemType));
		CurLevel.SetText(ItemClassManager.m_pIns.GetCurLevel(CurItemType));
		MaxLevel.SetText(ItemClassManager.m_pIns.GetMaxLevel(CurItemType));
		
		// This only hides the button at max level; nothing here shows it again.
		if(ItemClassManager.m_pIns.IsMaxLevel(CurItemType))
		{
			ButtonObj.SetActive(false);
			CurrencyObj.SetActive(false);
			FullLevelObj.SetActive(true);
		}
	}
	
	
	private void showUpgradeEff()
	{
		GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_POWERUP, false);
		effect.transform.parent = ItemName.gameObject.transform;
		effect.transform.localPosition = new Vector3(-120f, -24f, 0);
		// The effect is parented to the name label and removed after 0.7 seconds.
		GameObject.Destroy(effect, 0.7f);
		
		
	}
	
	
	public virtual void Invoke_UpgradeItem()
	{
		UpgradeItem();
	}
	
	
	// adapter for new player tutorial
	public virtual bool UpgradeItem()
	{
		if(LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 6)
		{
			// Order example: the first magnet tap sets both tip flags and upgrades; a plane tap
			// then clears its flag and upgrades; a second magnet tap returns false.
			if(CurItemType == ItemType.ICPMagnet && !Singleton<UpgradeTutorial>.Instance.ICPMagnetTutorialTipState)
			{
				DialogManager.m_pIns.ForceClick(new Vector3(160, 560 - 65, 0), "FingerAnim", null);
				Singleton<UpgradeTutorial>.Instance.ICPMagnetTutorialTipState = true;
				Singleton<UpgradeTutorial>.Instance.IBPlaneTutorialTipState = true;
			}
			else if(CurItemType == ItemType.IBPlane && Singleton<UpgradeTutorial>.Instance.IBPlaneTutorialTipState)
			{
				DialogManager.m_pIns.ForceClick(new Vector3(-160, 1045 - 65, 0), "FingerAnim", null);
				Singleton<UpgradeTutorial>.Instance.IBPlaneTutorialTipState = false;
				Singleton<CollectManager>.Instance.OnSelfItemOnce("5", string.Empty);
				Singleton<CollectManager>.Instance.EffectiveUser();

			}
			else
			{
				return false;
			}
			
			// The tutorial path spends the upgrade cost itself before upgrading.
			CurrencyTypeValuePair[] currencyNeed = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(CurItemType);
			ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, currencyNeed);
			
			ItemClassManager.m_pIns.UpgradeItem(CurItemType);
			updateInfo();
			SoundController.m_pIns.PlaySoundByName("LevelUp");
			Singleton<PowerupLogic>.Instance.GetCouldUpgradeItemNumber();
			
			showUpgradeEff();
			
			if(CurItemType == ItemType.ICPBoxFever)
			{
				MagicBoxManager.m_pIns.MBRunningData.Upgrade();
			}
			
			return true;
		}
		else
		{
			// Here PowerupLogic decides; lottery upgrades are forwarded only on this path.
			if(Singleton<PowerupLogic>.Instance.CouldUpgradeItem(CurItemType))
			{
				ItemClassManager.m_pIns.UpgradeItem(CurItemType);
				updateInfo();
				SoundController.m_pIns.PlaySoundByName("LevelUp");
				Singleton<PowerupLogic>.Instance.GetCouldUpgradeItemNumber();
				
				if(CurItemType == ItemType.ICPLottery)
				{
					LotteryManager.m_pIns.LRunningData.Upgrade();
				}
				else if(CurItemType == ItemType.ICPBoxFever)
				{
					MagicBoxManager.m_pIns.MBRunningData.Upgrade();
				}
				
				showUpgradeEff();
				
				return true;
			}
		}
		return false;
	}
	
	public bool WhetherCouldUpgradeItem()
	{
		bool ret = Singleton<PowerupLogic>.Instance.WhetherCouldUpgradeItem(CurItemType);
		// Also toggles the upgrade indicator to match the result.
		CouldUpgradeObj.SetActive(ret);
		return ret;
	}
}
