/// <summary>
/// Stage of the quiz panel; the values start at 1 and follow its three state views.
/// </summary>
public enum QuestionState
{
    REGULATION = 1,
    ANSWER = 2,
    FINISH = 3,
}
