/*
 * Holds the current VIP level and the free revive and four PK-room counts that the level grants,
 * saving each change through LocalInfoLogic. The constructor reads the stored values while isInit
 * is true, so nothing is written back or refreshed during loading. Raising the level, or
 * ServerTimeManager's OnDateChangeEvent, runs RefreshCurVipInfo, which refills every count from
 * the level's Vip row and then raises OnVipEvent. FreeRevive and CanEnterPKRoomFree spend counts
 * by decrementing one stored value each.
 */
using UnityEngine;
using System;
using P31RestKit;
public class VipRunningData
{
    int curVipLevel;
    public static event Action<Vip> OnVipEvent;
    public int CurVipLevel
    {
        get 
        { 
            return curVipLevel; 
        }
        // Private, so the level changes only through UpdateVipLevel and the constructor. Outside
        // loading, each set also saves the level and refills all counts, even when the value is
        // unchanged.
        private set 
        { 
            curVipLevel = value;

            if(!isInit)
            {
                LocalInfoLogic.m_pIns.SetInt("CurVipLevel", curVipLevel);
                RefreshCurVipInfo();
            } 
        }
    }

    /// <summary>
    /// Compares against VipManager's row count minus one, so the result depends on the CSV table
    /// having one row per level.
    /// </summary>
    public bool IsMaxVipLevel
    {
        get { return CurVipLevel == Singleton<VipManager>.Instance.GetMaxVipLevel(); }
    }

    void onDateChangeEventHandler(DateTime _newDate)
    {
        RefreshCurVipInfo();
    }

    /// <summary>
    /// Raises the level by one, up to 3; at 3 or above it does nothing. Each step saves the level
    /// and refills every free count.
    /// </summary>
    public void UpdateVipLevel()
    {
        if(CurVipLevel < 3)
        {
            CurVipLevel ++;
        }
    }

    /// <summary>
    /// The chained assignment gives all four rooms the same PKFreeCount, and each setter saves its
    /// own key. Listeners receive the new Vip last, after every count is set.
    /// </summary>
    public void RefreshCurVipInfo()
    {
        Vip curVip = GetVipInfo();

        FreeCountPKRoom4 = 
        FreeCountPKRoom3 = 
        FreeCountPKRoom2 = 
        FreeCountPKRoom1 = curVip.PKFreeCount;
        FreeReviveCount = curVip.ReviveFreeCount;

        if(OnVipEvent != null)
            OnVipEvent(curVip);
    }

    int freeReviveCount;
    public int FreeReviveCount
    {
        get 
        { 
            return freeReviveCount; 
        }
        private set 
        { 
            freeReviveCount = value;
            // Saved under its own key on every change after loading, like each room count below.
            if(!isInit)
                LocalInfoLogic.m_pIns.SetInt("FreeReviveCount", freeReviveCount);
        }
    }

    int freeCountPKRoom1, freeCountPKRoom2, freeCountPKRoom3, freeCountPKRoom4;
    public int FreeCountPKRoom1
    {
        get 
        { 
            return freeCountPKRoom1; 
        }
        private set 
        { 
            freeCountPKRoom1 = value;
            if(!isInit)
                LocalInfoLogic.m_pIns.SetInt("FreeCountPKRoom1", freeCountPKRoom1);
        }
    }

    public int FreeCountPKRoom2
    {
        get 
        { 
            return freeCountPKRoom2; 
        }
        private set 
        { 
            freeCountPKRoom2 = value;
            if(!isInit)
                LocalInfoLogic.m_pIns.SetInt("FreeCountPKRoom2", freeCountPKRoom2);
        }
    }

    public int FreeCountPKRoom3
    {
        get 
        { 
            return freeCountPKRoom3; 
        }
        private set 
        { 
            freeCountPKRoom3 = value;
            if(!isInit)
                LocalInfoLogic.m_pIns.SetInt("FreeCountPKRoom3", freeCountPKRoom3);
        }
    }

    public int FreeCountPKRoom4
    {
        get 
        { 
            return freeCountPKRoom4; 
        }
        private set 
        { 
            freeCountPKRoom4 = value;
            if(!isInit)
                LocalInfoLogic.m_pIns.SetInt("FreeCountPKRoom4", freeCountPKRoom4);
        }
    }

    /// <summary>
    /// True while at least one free revive remains; checking does not spend one.
    /// </summary>
    public bool CanRevive()
    {
        if(FreeReviveCount > 0)
        {
            return true;
        }
        return false;
    }

    public void FreeRevive()
    {
        if (!GameUIController.m_pIns.IsTutorialRevive) // 提示复活不扣除免费次数
        {
            FreeReviveCount--;
        }
    }
    /// <summary>
    /// Reads a count without spending it. Room ids 1 to 4 map to the four counts; any other id logs
    /// an error and returns -1.
    /// </summary>
    public int GetcurRoomCount(int _RoomId)
    {
        int coutRoom = -1;
        switch (_RoomId)
        {
            case 1:
                coutRoom = FreeCountPKRoom1;
                break;
            case 2:
                coutRoom = FreeCountPKRoom2;
                break;
            case 3:
                coutRoom = FreeCountPKRoom3;
                break;
            case 4:
                coutRoom = FreeCountPKRoom4;
                break;
            default:
                Debug.LogError("Pk Room Not Found!!");
                break;
        }
        return coutRoom;
    }
    /// <summary>
    /// Checks and spends in one call. If the room's count is above zero, it decrements and saves
    /// that count and returns true. A zero count or an unknown index returns false and changes
    /// nothing.
    /// </summary>
    public bool CanEnterPKRoomFree(int _roomIndex)
    {
        switch(_roomIndex)
        {
            case 1:
                if(FreeCountPKRoom1 > 0)
                {
                    FreeCountPKRoom1 --;
                    return true;
                }
                break;
            case 2:
                if(FreeCountPKRoom2 > 0)
                {
                    FreeCountPKRoom2 --;
                    return true;
                }
                break;
            case 3:
                if(FreeCountPKRoom3 > 0)
                {
                    FreeCountPKRoom3 --;
                    return true;
                }
                break;
            case 4:
                if(FreeCountPKRoom4 > 0)
                {
                    FreeCountPKRoom4 --;
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Stays true for the whole constructor so the setters skip saving and refreshing. It is
    /// cleared before the date-change subscription.
    /// </summary>
    bool isInit = true;
    VipRunningData()
    {
        isInit = true;
            // Missing keys read as 0, so with nothing stored the level and all counts start at 0
            // until the first refresh.
            CurVipLevel = LocalInfoLogic.m_pIns.GetInt("CurVipLevel", 0);
	        for (int j = 0; j < 4; j++)
	        {
                FreeReviveCount = LocalInfoLogic.m_pIns.GetInt("FreeReviveCount", 0);
                FreeCountPKRoom1 = LocalInfoLogic.m_pIns.GetInt("FreeCountPKRoom1", 0);
                FreeCountPKRoom2 = LocalInfoLogic.m_pIns.GetInt("FreeCountPKRoom2", 0);
                FreeCountPKRoom3 = LocalInfoLogic.m_pIns.GetInt("FreeCountPKRoom3", 0);
                FreeCountPKRoom4 = LocalInfoLogic.m_pIns.GetInt("FreeCountPKRoom4", 0);
	        }

        isInit = false;

        // From here on, each date change refills the counts from the current level's row.
        ServerTimeManager.OnDateChangeEvent += onDateChangeEventHandler;
    }

	public Vip GetVipInfo()
    {
        return Singleton<VipManager>.Instance.GetVipByLevel(CurVipLevel);
    }

    /// <summary>
    /// Looks _add levels ahead unless already at the top level, where it returns the current row;
    /// at level 1 of 3, GetVipInfo(1) gives level 2. A target past the table yields a default Vip.
    /// </summary>
    public Vip GetVipInfo(int _add)
    {
        if(IsMaxVipLevel)
        {
            return GetVipInfo();
        }
            
        return Singleton<VipManager>.Instance.GetVipByLevel(CurVipLevel + _add);
    }
}
