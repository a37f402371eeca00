using System.Collections.Generic;

/// <summary>
/// Settings of parent-child play: the texts of each match goal, from CSV/QinZiGoal.
/// </summary>
public static class QinZiConfig
{
    /// <summary>
    /// A row of CSV/QinZiGoal: the goal, its description before the match and the caption of the
    /// result on the finish panel.
    /// </summary>
    public class GoalDesc
    {
        public QinZiGameTarget Goal;
        public string GoalStr;
        public string FinishStr;
    }

    private static IDictionary<QinZiGameTarget, GoalDesc> goalDescMap;
    public static IDictionary<QinZiGameTarget, GoalDesc> GoalDescMap
    {
        get
        {
            if (goalDescMap == null)
            {
                goalDescMap = new Dictionary<QinZiGameTarget, GoalDesc>();
                IList<GoalDesc> _lst = CSVTools.LoadAndAnalyse<GoalDesc>("CSV/QinZiGoal");
                for (int i = 0; i < _lst.Count; i++)
                {
                    goalDescMap[_lst[i].Goal] = _lst[i];
                }
            }
            return goalDescMap;
        }
    }
}
