/*
 * Tracks the state of one rank-mode run, held as a singleton through the private constructor.
 * GameStart_Rank records the previous game mode, switches to RANK_MODE and resets the revive
 * count. It also replaces SceneBuilder's static road-change count with the value from
 * RankConfigManager and keeps the old value so GameFinish_Rank can put it back. Revives are
 * counted through a setter that raises OnReviveCountChangeEvent, and CanRevive_Rank compares that
 * count with the configured limit.
 */
using System;
using GAME_ENUM;
using LitJson;
using UnityEngine;

public class PrixLogic
{
    /// <summary>
    /// Holds SceneBuilder.RoadNumberToChange as it was before a rank run started; -1 means nothing
    /// is saved and there is nothing to restore.
    /// </summary>
    int roadNum2Change = -1;

    PrixLogic()
    {
    }
    #region 失败有偶才
    /// <summary>
    /// Raised on every change of the revive count, including the reset to 0 at the start of a rank
    /// run.
    /// </summary>
    public static event Action<int> OnReviveCountChangeEvent;

    int curReviveCount;

    public int CurReviveCount
    {
        get
        {
            return curReviveCount;
        }

        private set
        {
            curReviveCount = value;

            if (OnReviveCountChangeEvent != null)
            {
                OnReviveCountChangeEvent(curReviveCount);
            }
        }
    }

    /// <summary>
    /// 比赛模式开始
    /// </summary>
    public void GameStart_Rank()
    {
        setRoadNum2Change();
        Singleton<GameModeControl>.Instance.LastGameMode = Singleton<GameModeControl>.Instance.CurGameMode;
        Singleton<GameModeControl>.Instance.CurGameMode = GAME_ENUM.GAME_MODE.RANK_MODE;
        CurReviveCount = 0;
    }

    /// <summary>
    /// 比赛模式结束
    /// </summary>
    public void GameFinish_Rank()
    {
        // If no rank run started, roadNum2Change is still -1 and SceneBuilder keeps its current
        // value.
        restoreRoadNum2Change();
    }

    public void SwitchEndless()
    {
        Singleton<GameModeControl>.Instance.LastGameMode = Singleton<GameModeControl>.Instance.CurGameMode;
        Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.ENDLESS_MODE;
    }

    /// <summary>
    /// 该接口只查询，一定要修改状态的话还是传统复活接口或把CurReviveCount设public
    /// </summary>
    public bool CanRevive_Rank
    {
        get
        {
            // Example with a limit of 2: counts 0 and 1 allow a revive and a count of 2 does not.
            return CurReviveCount < Singleton<RankConfigManager>.Instance.LimitReviveCount;
        }
    }

    public void Revive()
    {
        CurReviveCount++;
    }
    #endregion

    void setRoadNum2Change()
    {
        // Restoring first means that starting twice without finishing saves the original value,
        // not the rank value written by the first start.
        restoreRoadNum2Change();
        roadNum2Change = SceneBuilder.RoadNumberToChange;
        SceneBuilder.RoadNumberToChange = Singleton<RankConfigManager>.Instance.RoadNumberToChange;
    }

    void restoreRoadNum2Change()
    {
        if (roadNum2Change != -1)
        {
            SceneBuilder.RoadNumberToChange = roadNum2Change;
            roadNum2Change = -1;
        }
    }
}
