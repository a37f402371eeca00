using System.ComponentModel;

/// <summary>
/// What a funny-rank season counts (the season's "theme" in the server's reply, by name).
/// </summary>
public enum FUNNY_RANK_THEME
{
    [Description("踢飞怪物")] KICK_MONSTER = 1,
    [Description("答对题目")] ANSWER_QUESTION = 2,
}
