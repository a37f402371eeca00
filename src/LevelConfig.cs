/// <summary>
/// A row of CSV/LevelConfig: the level's first road shape, its main goal (an ExLevelGoalType
/// value) and the goal's target value.
/// </summary>
public class LevelConfig
{
    public int LevelID;
    public RoadShapeType InitSceneType;
    public int MajorGoal;
    public int GoalValue;
}
