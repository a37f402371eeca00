/// <summary>
/// A row of CSV/StoryLvConfig, one per level in order: HasStory is 1 when the level opens with a
/// story (CSV/StoryLv&lt;id&gt;).
/// </summary>
public class StoryLvConfig
{
    public int HasStory;
}
