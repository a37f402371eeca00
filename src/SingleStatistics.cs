/*
 * Keeps six run counters behind properties whose setters store the value and then notify. An event
 * fires on every assignment, even one that leaves the value unchanged, and only after the field is
 * stored, so a handler that reads the property sees the new value. A handler that throws still
 * leaves that value in place.
 */
using System;

/// <summary>
/// The player's single-run figures (the best run). Each setter raises its change event with the
/// new value.
/// </summary>
public class SingleStatistics
{
    public event Action<int> OnGoldChangeEvent;
    public event Action<int> OnGemChangeEvent;
    public event Action<int> OnScoreChangeEvent;
    public event Action<int> OnLengthChangeEvent;
    public event Action<int> OnMonsterKillChangeEvent;
    public event Action<int> OnReviveCountChangeEvent;

    private int gold, gem, score, length, monsterKill, reviveCount;

    /// <summary>
    /// For example, setting Gold to 5 twice raises OnGoldChangeEvent twice, each time with 5.
    /// </summary>
    public int Gold { get { return gold; } set { gold = value; if (OnGoldChangeEvent != null) OnGoldChangeEvent(value); } }
    public int Gem { get { return gem; } set { gem = value; if (OnGemChangeEvent != null) OnGemChangeEvent(value); } }
    public int Score { get { return score; } set { score = value; if (OnScoreChangeEvent != null) OnScoreChangeEvent(value); } }
    public int Length { get { return length; } set { length = value; if (OnLengthChangeEvent != null) OnLengthChangeEvent(value); } }
    public int MonsterKill { get { return monsterKill; } set { monsterKill = value; if (OnMonsterKillChangeEvent != null) OnMonsterKillChangeEvent(value); } }
    public int ReviveCount { get { return reviveCount; } set { reviveCount = value; if (OnReviveCountChangeEvent != null) OnReviveCountChangeEvent(value); } }
}
