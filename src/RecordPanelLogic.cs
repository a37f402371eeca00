/*
 * Shows lifetime totals and per-run statistics. Each Bind method first writes the current values
 * into its labels, then subscribes a lambda to every matching change event, so later changes
 * rewrite the label directly. Awake publishes the instance as m_pIns.
 */
using UnityEngine;

public class RecordPanelLogic : MonoBehaviour
{
    public UILabel Coin_TotalTxt;
    public UILabel Gem_TotalTxt;
    public UILabel Score_TotalTxt;
    public UILabel Length_TotalTxt;
    public UILabel MonsterKill_TotalTxt;
    public UILabel ReviveCount_TotalTxt;
    public UILabel GamePlayCount_TotalTxt;

    public UILabel Coin_SingleTxt;
    public UILabel Gem_SingleTxt;
    public UILabel Score_SingleTxt;
    public UILabel Length_SingleTxt;
    public UILabel MonsterKill_SingleTxt;
    /// <summary>
    /// The per-run set has no game-play count, unlike the totals.
    /// </summary>
    public UILabel ReviveCount_SingleTxt;


    public static RecordPanelLogic m_pIns = null;
    private void Awake()
    {
        m_pIns = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// The handlers stay attached for as long as the statistics object raises events. A second call
    /// subscribes a second set, since the anonymous lambdas cannot be removed.
    /// </summary>
    public void BindTotalStatisticsInfoShow(TotalStatistics _totalStatisticsInfo)
    {
        ExMethod.SetText(Coin_TotalTxt, _totalStatisticsInfo.Gold);
        ExMethod.SetText(Gem_TotalTxt, _totalStatisticsInfo.Gem);
        ExMethod.SetText(Score_TotalTxt, _totalStatisticsInfo.Score);
        ExMethod.SetText(Length_TotalTxt, _totalStatisticsInfo.Length);
        ExMethod.SetText(MonsterKill_TotalTxt, _totalStatisticsInfo.MonsterKill);
        ExMethod.SetText(ReviveCount_TotalTxt, _totalStatisticsInfo.ReviveCount);
        ExMethod.SetText(GamePlayCount_TotalTxt, _totalStatisticsInfo.GamePlayCount);

        // Each event passes the new value, which replaces the label text.
        _totalStatisticsInfo.OnGoldChangeEvent += (obj) =>
         {
             ExMethod.SetText(Coin_TotalTxt, obj);
         };

        _totalStatisticsInfo.OnGemChangeEvent += (obj) =>
         {
             ExMethod.SetText(Gem_TotalTxt, obj);
         };

        _totalStatisticsInfo.OnScoreChangeEvent += (obj) =>
         {
             ExMethod.SetText(Score_TotalTxt, obj);
         };

        _totalStatisticsInfo.OnLengthChangeEvent += (obj) =>
         {
             ExMethod.SetText(Length_TotalTxt, obj);
         };

        _totalStatisticsInfo.OnMonsterKillChangeEvent += (obj) =>
         {
             ExMethod.SetText(MonsterKill_TotalTxt, obj);
         };

        _totalStatisticsInfo.OnReviveCountChangeEvent += (obj) =>
         {
             ExMethod.SetText(ReviveCount_TotalTxt, obj);
         };

        _totalStatisticsInfo.OnGamePlayCountChangeEvent += (obj) =>
         {
             ExMethod.SetText(GamePlayCount_TotalTxt, obj);
         };
    }
    /// <summary>
    /// Same pattern as the totals, over the six per-run values.
    /// </summary>
    public void BindSingleStatisticsInfoShow(SingleStatistics _singleStatisticsInfo)
    {
        ExMethod.SetText(Coin_SingleTxt, _singleStatisticsInfo.Gold);
        ExMethod.SetText(Gem_SingleTxt, _singleStatisticsInfo.Gem);
        ExMethod.SetText(Score_SingleTxt, _singleStatisticsInfo.Score);
        ExMethod.SetText(Length_SingleTxt, _singleStatisticsInfo.Length);
        ExMethod.SetText(MonsterKill_SingleTxt, _singleStatisticsInfo.MonsterKill);
        ExMethod.SetText(ReviveCount_SingleTxt, _singleStatisticsInfo.ReviveCount);

        _singleStatisticsInfo.OnGoldChangeEvent += (obj) =>
        {
            ExMethod.SetText(Coin_SingleTxt, obj);
        };

        _singleStatisticsInfo.OnGemChangeEvent += (obj) =>
        {
            ExMethod.SetText(Gem_SingleTxt, obj);
        };

        _singleStatisticsInfo.OnScoreChangeEvent += (obj) =>
        {
            ExMethod.SetText(Score_SingleTxt, obj);
        };

        _singleStatisticsInfo.OnLengthChangeEvent += (obj) =>
        {
            ExMethod.SetText(Length_SingleTxt, obj);
        };

        _singleStatisticsInfo.OnMonsterKillChangeEvent += (obj) =>
        {
            ExMethod.SetText(MonsterKill_SingleTxt, obj);
        };

        _singleStatisticsInfo.OnReviveCountChangeEvent += (obj) =>
        {
            ExMethod.SetText(ReviveCount_SingleTxt, obj);
        };
    }

}
