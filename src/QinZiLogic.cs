using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene script of a parent-child match: two runs with the same goal, the parent's first and then
/// the child's. Each run's result on the goal (CurrentGameResult, set by the finish panel) is
/// recorded as that player's grade; the child wins with a grade at least the parent's. After the
/// result is shown a new match with a new goal is set up.
/// </summary>
public class QinZiLogic : MonoBehaviour
{
    public class QinZiInfo
    {
        public bool IsChild;
        public int RoleType;
        public CLOTH_INDEX_TYPE ClothType = CLOTH_INDEX_TYPE.FIRST;
        public QinZiGameTarget CurGoal;
        public int Grade;
    }

    public static QinZiLogic m_pIns = null;

    public QinZiInfo ParentInfo { get; private set; }
    public QinZiInfo ChildInfo { get; private set; }

    public bool ChildWin { get; private set; }

    /// <summary>
    /// The running game's result on the goal.
    /// </summary>
    public int CurrentGameResult;

    /// <summary>
    /// The player of the game being played.
    /// </summary>
    private QinZiInfo curInfo;
    private int finishGameCount;

    void Awake()
    {
        m_pIns = this;
        newMatch();
    }

    private void newMatch()
    {
        List<QinZiGameTarget> _goals = QinZiConfig.GoalDescMap.Keys.ToList();
        QinZiGameTarget _goal = _goals[Random.Range(0, _goals.Count)];
        ParentInfo = new QinZiInfo() { IsChild = false, CurGoal = _goal };
        ChildInfo = new QinZiInfo() { IsChild = true, CurGoal = _goal };
        curInfo = ParentInfo;
        finishGameCount = 0;
        CurrentGameResult = 0;
    }

    /// <summary>
    /// A run starts: in parent-child mode the player of this game plays the current hero in the
    /// suit it wears.
    /// </summary>
    public void QinZiGameStart()
    {
        if (!Singleton<GameModeControl>.Instance.IsInQinZiMode())
        {
            return;
        }
        curInfo.RoleType = GameRunningData.m_pIns.CurHeroType;
        curInfo.ClothType = Singleton<SuitManager>.Instance.NowDressSuit(curInfo.RoleType);
        CurrentGameResult = 0;
    }

    public void RecordGrades()
    {
        curInfo.Grade = CurrentGameResult;
        finishGameCount++;
    }

    public bool QinZiHaveFinishTwoGame()
    {
        return finishGameCount >= 2;
    }

    /// <summary>
    /// The next game is the child's.
    /// </summary>
    public void StartSecondGame()
    {
        curInfo = ChildInfo;
        CurrentGameResult = 0;
    }

    /// <summary>
    /// Decides the match and shows it on the result panel, then sets up the next match.
    /// </summary>
    public void GetFinallyResult()
    {
        ChildWin = ChildInfo.Grade >= ParentInfo.Grade;
        QinZiResultPanelLogic.m_pIns.ShowResult(ChildWin, ChildInfo, ParentInfo);
        newMatch();
    }
}
