/*
 * Runs one in-run item button: buying another copy, using it during a run, and tracking the effect
 * and cooldown that follow. UseBeginItem starts a ProgressCntrol effect and, in level or rank
 * mode, a ProgressTimer cooldown whose progress drains cdSpr. CallUpdate must be called each frame
 * to advance the effect and to pause the timer along with the game.
 */
using UnityEngine;
using GameLogicNew.ItemLogic;

public class ItemInMainPanelShop : ItemInShopBase
{
#region in setting
	public UILabel CandyRMBNumber;
#endregion
	
	public override void Init()
	{
		base.Init();
		
		initCD();
	}
	
	private void Start()
	{
	}
	
	// 二次购买。
	public virtual int Invoke_BuyBeginItem()
	{
		// A full stock is checked before the purchase charges anything.
		if(!ItemClassManager.m_pIns.IsMaxCount(CurItemType) && couldBuyIPItem(CurItemType))
		{
			// buy
			if(!ItemClassManager.m_pIns.GetItem(CurItemType, 1, false))
			{
				MyDebug.LogError("Item count has been Max!!");
			}
		}
		
		// The count is returned whether or not the purchase went through.
		return ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);
	}
	
	protected override bool couldBuyIPItem(int _itemType, int _itemNum = 1)
	{
		bool result = base.couldBuyIPItem(_itemType, _itemNum);
		if(result)
		{
			SoundController.m_pIns.PlaySoundByName ("GetProp");
		}
		return result;
	}
	
	public virtual int UseBeginItem()
	{
		// Return codes: -2 while cooling down, the unchanged stock while an earlier effect is
		// still running, -1 if the role refuses the item, otherwise the stock left after use.
		if(BInCD)		// CD
		{
			return -2;
		}
		
		int afterUsingLeftNum = -1;
		if(pc != null && !pc.IsFinish())	// 不等于null表示有啥效果没完呢
		{
			afterUsingLeftNum = ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);
			return afterUsingLeftNum;
		}
		ResetEffectProgress();
		
		if(RoleRunLogic.m_pIns.UseItem(CurItemType))
		{
			afterUsingLeftNum = ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);
			
			int curTypeLevel = ItemClassManager.m_pIns.ItemRunningObj.ItemTypeLevelMap[CurItemType];
			ItemInfoAdvance infoTmp = (ItemInfoAdvance)ItemClassManager.m_pIns.ItemConfigObj.ItemConfigMap[CurItemType][curTypeLevel];
			
			// Level mode uses CD and rank mode uses CD4Rank; in any other mode no cooldown starts.
			// Once created, the timer is reused through Reset.
			if(Singleton<GameModeControl>.Instance.IsInLevelMode())
			{
				// CD
				BInCD = true;
				if(cdTimer == null)
				{
					cdTimer = new ProgressTimer(DRIVE_TYPE.ONCE, infoTmp.CD, cdCallBack);
				}
				else
				{
					cdTimer.Reset(DRIVE_TYPE.ONCE, infoTmp.CD, cdCallBack);
				}
				cdTimer.OnProgressChange = progressChange;
				cdTimer.StartCount();
			}
			else if(Singleton<GameModeControl>.Instance.IsInRankMode())
			{
				// CD
				BInCD = true;
				if(cdTimer == null)
				{
					cdTimer = new ProgressTimer(DRIVE_TYPE.ONCE, infoTmp.CD4Rank, cdCallBack);
				}
				else
				{
					cdTimer.Reset(DRIVE_TYPE.ONCE, infoTmp.CD4Rank, cdCallBack);
				}
				cdTimer.OnProgressChange = progressChange;
				cdTimer.StartCount();
			}
			
			pc = new ProgressCntrol(CurItemType, infoTmp.EffectValue);
		}
		
		return afterUsingLeftNum;
	}
	
	public bool BInCD{get; private set;}		// 道具CD中
	private void cdCallBack()
	{
		BInCD = false;
	}
	private void progressChange(float _progress)
	{
		// The fill runs from 1 down to 0 as the timer progresses; for example, progress 0.25
		// leaves three quarters covered.
		cdSpr.fillAmount = 1 - _progress;
	}
	public void ResetProgress()
	{
		cdSpr.fillAmount = 0;
		initCD();
	}
	
	
	[SerializeField] private UISprite cdSpr;
	private ProgressTimer cdTimer;			// CD timer
	private ProgressCntrol pc;
	private void initCD()
	{
		// The timer is paused rather than discarded, so UseBeginItem can reset and reuse it.
		if(cdTimer != null)
		{
			cdTimer.OnProgressChange = null;
			cdTimer.PauseCount(true);
		}
		
		BInCD = false;
	}
	
	public void ResetEffectProgress()
	{
		if(pc != null)
		{
			pc.Finish();
			pc = null;
		}
	}
	
	public void CallUpdate()
	{
		if(pc != null && !GameUIController.m_pIns.m_PauseGame)
			pc.Update(0);
		
		if(cdTimer != null)
			cdTimer.PauseCount(GameUIController.m_pIns.m_PauseGame);
	}
	
	/// <summary>
	/// Requires an effect from a successful UseBeginItem; pc is null before that and after
	/// ResetEffectProgress.
	/// </summary>
	public virtual void AddCondition(float _deltaCondition)
	{
		pc.AddCondition(_deltaCondition);
	}
	
	public virtual bool IsFinish()
	{
		return pc.IsEnd();
	}
}
