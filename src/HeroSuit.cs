/*
 * Keeps a hero's unlocked suits (AllClothInfo) and chosen suit (CurClothInfo) as flags, read from
 * local storage under keys built from the hero number, default 1, and saved again by each setter.
 */
using GameLogicNew;
using Resource2;
using UnityEngine;

public class HeroSuit
{
	public int HeroType { get; private set; }

	private CLOTH_INDEX_TYPE allClothInfo;
	public CLOTH_INDEX_TYPE AllClothInfo
	{
		get { return allClothInfo; }
		private set
		{
			allClothInfo = value;
			LocalInfoLogic.m_pIns.SetInt(HeroType + "AllSuit", (int)allClothInfo);
		}
	}
	
	private CLOTH_INDEX_TYPE curClothInfo;
	public CLOTH_INDEX_TYPE CurClothInfo
	{
		get { return curClothInfo; }
		private set
		{
			curClothInfo = value;
			LocalInfoLogic.m_pIns.SetInt(HeroType + "CurSuit", (int)curClothInfo);
		}
	}
	
	public HeroSuit(int _heroType)
	{
		HeroType = _heroType;
		allClothInfo = (CLOTH_INDEX_TYPE)LocalInfoLogic.m_pIns.GetInt(HeroType + "AllSuit", 1);
		curClothInfo = (CLOTH_INDEX_TYPE)LocalInfoLogic.m_pIns.GetInt(HeroType + "CurSuit", 1);
	}

	public HeroSuit UnlockOneSuit(CLOTH_INDEX_TYPE _clothIndex)
	{
		AllClothInfo |= _clothIndex;
		return this;
	}

	public HeroSuit DressOneSuit(CLOTH_INDEX_TYPE _clothIndex)
	{
		if ((AllClothInfo & _clothIndex) == _clothIndex)
		{
			CurClothInfo = _clothIndex;
		}
		else
		{
			// Wearing a locked suit keeps the unlocked part of the current value and adds the new
			// flag, which NowDressSuit masks out again: with unlocked 3 and current 1, dressing 4
			// stores (1 & 3) | 4 = 5, and NowDressSuit returns 5 & 3 = 1.
			CurClothInfo = CurClothInfo & AllClothInfo | _clothIndex;
		}
		return this;
	}

	public CLOTH_INDEX_TYPE NowDressSuit()
	{
		return CurClothInfo & AllClothInfo;
	}
}
