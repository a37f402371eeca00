/// <summary>
/// Stage of one quiz round: the rules before it, then answering; the values start at 1 and follow
/// the panel's two views.
/// </summary>
public enum AnswerState
{
    BEFORE = 1,
    START = 2,
}
